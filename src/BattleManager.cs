/*
 * Drives one battle scene as a state machine on a single registered component. Update reads
 * _battleSeq each frame and calls the matching Update* step, and ChangeBattleSequence moves
 * between states and notifies listeners. The path runs from loading and the opening story, through
 * subtitles and the character entrance, into combat, then into either the win path (result
 * request, result panels, closing story) or the lose path (time-up dialog, raid help, continue,
 * result request, purchase offer). Both paths end in NextScene, which tears the battle down and
 * loads the menu through a coroutine. Pause, speed and auto-play state live here, are written into
 * Time.timeScale and Battle.BattleContext, and reach UI listeners through static events. Awake
 * must run before Start, which caches the other managers, and both must run before the first Init
 * step in Update.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class BattleManager : BattleManagerCommon 
{
	// ゲームスピードのpublicアクセス
	public float GameSpeed
	{
		// Every write to Time.timeScale outside pause goes through this product. For example, a
		// stored speed of 2 with a slow ratio of 0.5 gives a timeScale of 1.
		get { return this._gameSpeed * this.GameSpeedSlowRatio; }
	}

	/// <summary>
	/// Awake sets this to 1. Changing it does not touch Time.timeScale by itself; the new ratio
	/// takes effect at the next SetGameSpeed or PauseGame(false).
	/// </summary>
	public float GameSpeedSlowRatio
	{ get; set; }

	public float AtkDamageRate
	{
		get { return this._atkDamageRate; }
	}

	public float DefDamageRate
	{
		get { return this._defDamageRate; }
	}

	public bool IsAutoPlay
	{
		// Either auto flag counts, but a paused game always reports false here. IsFullAutoPlay
		// does not look at pause.
		get { return (this._battleAutoPlay || this._battleFullAutoPlay) && this._isGamePause == false; }
	}
	//  BattleSpeedが０の場合はスローモード
	public enum BATTLE_SPEED
	{
		SLOW    = 0,
		X1      = SLOW,	// 1x speed (Constants.BATTLE_SPEED_SLOW), the default
		MIDDLE  = 1,
		FAST    = 2,
	}

	public BATTLE_SPEED BattleSpeed
	{
		get
		{
			// Exact float comparison: only the exact fast or slow constants map to FAST or SLOW.
			// Any other stored value, the default speed included, reports MIDDLE.
			if (this._gameSpeed.Equals(Constants.BATTLE_SPEED_FAST))
			{
				return BATTLE_SPEED.FAST;
			}
			else
			if (this._gameSpeed.Equals(Constants.BATTLE_SPEED_SLOW))
			{
				return BATTLE_SPEED.SLOW;
			}
			else
			{
				return BATTLE_SPEED.MIDDLE;
			}
		}
	}

	public bool IsFullAutoPlay
	{
		get { return this._battleFullAutoPlay; }
	}

	public bool IsGamePause
	{
		get { return _isGamePause; }
	}

	public bool IsSkillPause
	{
		get { return _isSkillPause; }
	}
		
	public bool IsBattleSequence
	{
		get { return (this._battleSeq == eBattleSeq.Battle); }
	}

	public eBattleSeq Sequence
	{
		get { return this._battleSeq; }
	}

	/// <summary>
	/// Counts the treasure boxes produced so far and is passed to the GUI as the index of the next
	/// box.
	/// </summary>
	public int _treasureNum
	{
		get; private set;
	}

	/// <summary>
	/// Raised once per accepted continue in UpdateResultLose and sent with the result requests.
	/// </summary>
	public int _continueCount
	{
		get; private set;
	}

	/// <summary>
	/// Grows only while EnableUpateTime allows it, so pauses, skill pauses and stories do not add
	/// to it. It feeds the auto-skill wait and the raid and seiha result requests.
	/// </summary>
	public float _battleTime
	{
		get; private set;
	}

	/// <summary>
	/// Gates battle time in EnableUpateTime. It is set when the entrance finishes (except under the
	/// PvPDefault rule) and whenever auto play is toggled.
	/// </summary>
	public bool _isSetupFinish
	{
		get; private set;
	}

	/// <summary>
	/// Awake overwrites this and _restoreSpeed with the default speed, so the serialized value does
	/// not survive into the battle.
	/// </summary>
	[SerializeField]
	private float _gameSpeed = Constants.BATTLE_SPEED_DEFAULT;

	/// <summary>
	/// Awake sets both damage rates to fixed values (3 and 30), replacing whatever was serialized.
	/// </summary>
	[SerializeField]
	private float _atkDamageRate;

	[SerializeField]
	private float _defDamageRate;

    public bool IsForceFullAuto { get; private set; }

	/// <summary>
	/// The current state, which Update dispatches on. Changes normally go through
	/// ChangeBattleSequence so that listeners hear of them.
	/// </summary>
	private eBattleSeq _battleSeq = eBattleSeq.Init;

	private bool _battleAutoPlay = false;
	private bool _battleFullAutoPlay = false;
	private bool _isGamePause = false;
	private bool _isSkillPause = false;
	/// <summary>
	/// Characters currently holding a skill pause. _isSkillPause stays true while any of them
	/// remain; see SetSkillPause.
	/// </summary>
	private List<CharaBehavior> _pauseCharaList = new List<CharaBehavior>();

	/// <summary>
	/// Only positive amounts from AddBonus are added here.
	/// </summary>
	private float _bonusTreasure = 0f;	// Raid報酬ボーナス

	/// <summary>
	/// Seconds left before the subtitle fades out. UpdateStory sets it to 3 when a subtitle fade-in
	/// is shown and to 0 otherwise.
	/// </summary>
	private float _subtitleWaitCounter = 0;
	/// <summary>
	/// Countdown shared by the lose path. UpdateBattle sets it to 3 on a loss, UpdateLoseWait
	/// counts it down, and CloseTimeUpDialog zeroes it to end the wait at once.
	/// </summary>
	private float _waitCounter = 0f;

	/// <summary>
	/// Created on entering the lose result or on a raid-help error. It is read by the ResultLose
	/// and ContinueWait steps and set back to null after a continue.
	/// </summary>
	private Battle.ResultLoseController	_resultLose = null;
	/// <summary>
	/// Chooses the exit in UpdateResultLoseWait: a give-up returns to mission select, while any
	/// other loss opens the purchase offer first.
	/// </summary>
	private bool _isGiveUp = false;
	/// <summary>
	/// True while the time-up dialog is open, so CloseTimeUpDialog does its work once even when
	/// both the button and UpdateLoseWait call it.
	/// </summary>
	private bool _timeUpWinFlag = false;


	/// <summary>
	/// The four managers are looked up in Start and are null before it runs.
	/// </summary>
	private GroundManager _groundManager = null;
	private EnemyManager _enemyManager = null;
	private PlayerManager _playerManager = null;
	private InterfaceManager _interfaceManager = null;

	private daBattle _battleInfo = null;

	private RouteManager _routeManager = null;

	private DropManager _dropManager = null;

	public BattleDebugMenu _debugMenu
	{
		get; private set;
	}

	public daBattle BattleInfo
	{
		get { return this._battleInfo; }
	}

	/// <summary>
	/// Keeps the Init state from running UpdateInit again while the cue-sheet download started
	/// there is still pending. Start resets it.
	/// </summary>
	private bool initialized = false;

	/// <summary>
	/// The last speed set with restore on. ChangeBattleSpeed changes speed without touching it, so
	/// RestoreBattleSpeed can return here.
	/// </summary>
	private float _restoreSpeed;

	/// <summary>
	/// Created lazily in UpdateStory and used only for the stamina-consume request.
	/// </summary>
	ConnectBase connector_;
	/// <summary>
	/// One connector shared by the quest-result request and the raid-help request.
	/// requestRaidBossHelp drops and replaces whatever was stored.
	/// </summary>
	GameQuestResultConnector _resultConnecter = null;
	public GameQuestResultConnector ResultConnecter { get { return _resultConnecter; } }

	/// <summary>
	/// True while the raid help scene is open. Its close callback clears it, and UpdateRaidHelpWait
	/// polls it.
	/// </summary>
	private bool _helpWinFlag = false;
	private bool _helpWinErrorFlag = false;			//true：再戦不可、false：戦闘終了


    /// <summary>
    /// Battle time before which IsWaitAutoSkill returns false. UpdateWaitAutoSkill sets it.
    /// </summary>
    public float _waitAutoSkillTime;

	/// <summary>
	/// Returns the instance registered in Awake, which is the first one to wake while the field was
	/// null. Under a PVP rule Awake returns before registering.
	/// </summary>
	public static BattleManager Get()
	{
		return _instance;
	}

	private static BattleManager _instance = null;

    [SerializeField] private GameObject m_UIRoot = null;
    /// <summary>
    /// Null is ignored. The GameObject overload forwards to the Transform overload.
    /// </summary>
    public void PutIntoBattleGlobal(GameObject child, bool worldPositionStays = false)
    {
        if (child != null)
        {
            PutIntoBattleGlobal(child.transform, worldPositionStays);
        }
    }

    /// <summary>
    /// Reparents under this manager's own transform. With worldPositionStays false the local
    /// position, rotation and scale are kept relative to the new parent.
    /// </summary>
    public void PutIntoBattleGlobal(Transform child, bool worldPositionStays = false)
    {
        if (child != null)
        {
            child.SetParent(transform, worldPositionStays);
        }
    }

    // アニメーション速度調整
    public void PauseGame(bool isPause)
    {
        // A timeScale of 0 halts everything scaled by game time. Unpausing restores GameSpeed, so
        // any slow ratio set in the meantime applies too.
        if (isPause)
        {
            Time.timeScale = 0.0f;
        }
        else
        {
            Time.timeScale = this.GameSpeed;
        }

        // SetGameSpeed reads this flag, so speed changes made while paused are stored but do not
        // unfreeze the game.
        _isGamePause = isPause;

        NotifyPauseModeChange();
    }

    /// <summary>
    /// Drops every cut-in holder at once. A continue uses it so that no leftover pause survives
    /// into the resumed battle.
    /// </summary>
    private void ForceSkillPauseReset()
    {
        _pauseCharaList.Clear();
        _isSkillPause = false;
    }

    /// <summary>
    /// Works like a set of holders: a character already in the list is not added twice. The flag
    /// clears only when the list is empty. Trace: A pauses, then B pauses, giving [A,B]; A
    /// releases, giving [B] and still paused; B releases, giving [] and the flag clears. A pause
    /// with a null character sets the flag without adding to the list, so the next release with any
    /// character clears it.
    /// </summary>
    public void SetSkillPause(bool isSkillPause, CharaBehavior chara)
    {
        if (isSkillPause)
        {
            if (chara != null && false == this._pauseCharaList.Contains(chara))
            {
                this._pauseCharaList.Add(chara);
            }
            this._isSkillPause = true;

        }
        else
        {
            if (chara != null && this._pauseCharaList.Contains(chara))
            {
                this._pauseCharaList.Remove(chara);
            }
            if (this._pauseCharaList.Count == 0)
            {
                // カットイン停止中のキャラが0ならばフラグ解除
                _isSkillPause = false;
            }
        }
    }


    /// <summary>
    /// Permanent speed change: the speed is stored as the restore speed and mode listeners are
    /// notified. MIDDLE maps to the default speed constant.
    /// </summary>
    public void SetBattleSpeed(BATTLE_SPEED speed)
    {
        switch (speed)
        {
            case BATTLE_SPEED.SLOW:
                this.SetBattleSpeed_Float(Constants.BATTLE_SPEED_SLOW);
                break;
            case BATTLE_SPEED.MIDDLE:
                this.SetBattleSpeed_Float(Constants.BATTLE_SPEED_DEFAULT);
                break;
            case BATTLE_SPEED.FAST:
				this.SetBattleSpeed_Float(Constants.BATTLE_SPEED_FAST);
                break;
		}
	}

	/// <summary>
	/// Temporary speed change: _restoreSpeed is left alone and no mode event fires, so
	/// RestoreBattleSpeed can undo it. Any value other than SLOW or MIDDLE maps to FAST.
	/// </summary>
	public void ChangeBattleSpeed(BATTLE_SPEED speed)
	{
		float val = (speed == BATTLE_SPEED.SLOW) ? Constants.BATTLE_SPEED_SLOW : 
					(speed == BATTLE_SPEED.MIDDLE) ? Constants.BATTLE_SPEED_DEFAULT : Constants.BATTLE_SPEED_FAST;
		SetGameSpeed(val, false);
	}

	public void RestoreBattleSpeed()
	{
		SetGameSpeed(_restoreSpeed, true);
	}

    /// <summary>
    /// Shared by the SetBattleSpeed cases. It stores the value as the restore speed and then
    /// notifies mode listeners.
    /// </summary>
    private void SetBattleSpeed_Float(float val)
	{
		SetGameSpeed(val, true);

        NotifyBattleModeChange();
    }

	/// <summary>
	/// While paused the value is only stored. PauseGame(false) applies it later through GameSpeed.
	/// </summary>
	private void SetGameSpeed(float val, bool restore = true)
	{
		this._gameSpeed = val;
		if (restore)
		{
			_restoreSpeed = val;
		}

		if (this._isGamePause == false)
		{
			Time.timeScale = GameSpeed;
		}
	}

	/// <summary>
	/// Cycles SLOW, then MIDDLE, then FAST, then back to SLOW. The choice is also written to
	/// BattleContext, which ApplyBattleContext reads back at init and after a continue.
	/// </summary>
	public void SwitchFastPlayMode()
	{
		BATTLE_SPEED speed = BATTLE_SPEED.MIDDLE;
		switch (this.BattleSpeed)
		{
			case BATTLE_SPEED.SLOW:	speed = BATTLE_SPEED.MIDDLE; break;
            case BATTLE_SPEED.MIDDLE: speed = BATTLE_SPEED.FAST; break;
			case BATTLE_SPEED.FAST:	speed = BATTLE_SPEED.SLOW; break;
		}

		this.SetBattleSpeed(speed);

		Battle.BattleContext.BattleSpeed = speed;

        NotifyBattleModeChange();
    }

    /// <summary>
    /// Plain auto and full auto are kept exclusive: turning auto on clears full auto in both this
    /// object and BattleContext. Turning auto off leaves full auto as it was.
    /// </summary>
    public void SwitchAutoPlayMode()
    {
		// オートがオフの場合はここで更新
		this._isSetupFinish = true;

		this._battleAutoPlay = !this._battleAutoPlay;

		Battle.BattleContext.IsAutoPlay = this._battleAutoPlay;

        if (_battleAutoPlay)
        {
            _battleFullAutoPlay = false;
            Battle.BattleContext.IsFullAutoPlay = _battleFullAutoPlay;
        }

        NotifyBattleModeChange();
    }

    /// <summary>
    /// Mirror of SwitchAutoPlayMode: turning full auto on clears plain auto.
    /// </summary>
    public void SwitchFullAutoPlayMode()
    {
        _battleFullAutoPlay = !_battleFullAutoPlay;

        Battle.BattleContext.IsFullAutoPlay = _battleFullAutoPlay;

        if (_battleFullAutoPlay)
        {
            _battleAutoPlay = false;
            Battle.BattleContext.IsAutoPlay = _battleAutoPlay;
        }

        NotifyBattleModeChange();
	}

	/// <summary>
	/// Static convenience check. It returns false when no instance is registered.
	/// </summary>
	public static bool IsCutinChara(CharaBehavior chara)
	{
		if (_instance != null && _instance._pauseCharaList.Contains(chara))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Closes the top two dialogs and the pause dialog first so that no dialog callback fires into
	/// the battle while it is being torn down. NextScene already switches to the NextScene state.
	/// </summary>
	public void ForceReturnTitle()
	{
        CommonDialog.ClosePeekDialog(true);
		CommonDialog.ClosePeekDialog(true);
		_interfaceManager._panelBattleGUI.ForceEndPauseDialog();
		
		SceneMessenger.ClearMsgMissionBattle();

		NextScene(ReturnMenuMain.ReturnSceneType.Title);
		ChangeBattleSequence(BattleManager.eBattleSeq.NextScene);

	}

	/// <summary>
	/// The order matters: the character is parented and registered with CharaManager before OnAdd
	/// and activation. The minimap marker is added last, keyed by the game object name.
	/// </summary>
	public void addCharaBehavior(CharaBehavior chr, bool bActive)
	{
		PutIntoBattleGlobal(chr._transform);
		Battle.CharaManager.AddChara(chr);
		chr.OnAdd();

		chr.SetActive(bActive, true);

        // マーカー番号は復活することを考え、ゲームオブジェクト名に番号を使いつつ、利用毎にアサインしていく
        MiniMapManager.MarkerType mtype = MiniMapManager.GetMarkerType(chr._charaParamInfo.type, chr._moveInfo.directionType, BattleDataManager.battle.rule.rule);
        MiniMapManager.AddMarker(chr.name, mtype, chr);
    }

    /// <summary>
    /// There are three paths. A map-chip mover is only unregistered and is not destroyed. An enemy,
    /// or any forced delete, may be kept for revival or is unregistered and destroyed. A player
    /// character is only deactivated, and selection moves on if it was the current one. In every
    /// path the minimap marker is removed at the end.
    /// </summary>
    public void deleteCharaBehavior(CharaBehavior chr, bool forceDelete = false)
    {
        if (chr._charaStatus != null)
        {
            chr._charaStatus.StopEffectKeepAll();
        }

        chr.OnDelete();

        if (chr._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
        {
            Battle.CharaManager.RemoveChara(chr);
        }
        else if (forceDelete || chr._charaParamInfo.IsEnemyChara)
        {
            bool flag = true;
            if (!forceDelete)
            {
                // Looks for this enemy's index among the infinite-enemy entries. A match keeps the
                // object for revival instead of destroying it.
                foreach (EnemyManager.InfiniteEnemyData infDataList in _enemyManager.infiniteEnemyList)
                {
                    foreach (int idx in infDataList.idxList)
                    {
                        if (idx == chr._charaParamInfo.index)
                        {
                            flag = false;
                            // The index is taken out of that entry, and the break right after
                            // Remove stops the inner enumeration before it would step over the
                            // changed list and throw.
                            infDataList.idxList.Remove(idx);
                            chr._animInfo.SetState(eCharaState.Wait);

                            //hp回復
                            chr._battleParamInfo.hp = chr._battleParamInfo.hpMax;
                            // Refills the gauge display to match the restored hp.
                            if (chr._statusGauge != null)
                            {
                                chr._statusGauge.SetHPGauge(100);
                            }

                            chr.SetActive(false, true);
                            MiniMapManager.DelMarker(chr);
                            break;
                        }
                    }
                }
            }

            // Resets the marker's range display to SkillOff, whether the enemy is kept or
            // destroyed.
            if (chr._marker != null)
            {
                chr._marker.RangeStage = CharaMarker.DispRangeState.SkillOff;
            }

            //復活できる敵であればリストから削除しない
            if (flag)
            {
                Battle.CharaManager.RemoveChara(chr);
                Object.Destroy(chr.gameObject);
            }
        }
        else if (chr._charaParamInfo.IsPlayerChara)
        {
            // Selection moves on only when the character being removed is the one under control.
            if(Battle.CharaManager.Current == chr)
            {
                //死んだのが操作主体だったら次の誰かにスイッチ
                Battle.CharaManager.SelectNextChara();
            }

            chr.SetActive(false, true);
        }

        MiniMapManager.DelMarker(chr);
    }

    /// <summary>
    /// The OK action compares this with null because a destroyed Unity object compares equal to
    /// null, so a late tap does nothing after the manager is gone. The action moves to
    /// ResultLoseWait, and there _isGiveUp sends the player back to mission select.
    /// </summary>
    private void ShowBattleCancelDialog()
	{
        string msg = Localization.Get("BATTLE_GIVE_UP_TITLE_2");
        string ok_msg = Localization.Get("BATTLE_GIVE_UP_MESSAGE_2");
        string btn_msg = Localization.Get("BATTLE_GIVE_BUTTON_OK");

        System.Action okAction = delegate(){
            if (this == null)
            {
                return;
            }
            Cover.Manager.SetActiveCover(true);
            ChangeBattleSequence(BattleManager.eBattleSeq.ResultLoseWait);
        };
        CommonDialogSE seCommonDlg = new CommonDialogSE();
        seCommonDlg.center = SECommonDef.BUTTON_OK;
        CommonDialog.ShowOKDialog(msg, ok_msg, btn_msg, null, okAction, seCommonDlg);
    }

    /// <summary>
    /// Raises _timeUpWinFlag before the dialog opens. The OK button then runs CloseTimeUpDialog.
    /// </summary>
    private void ShowTimeUpDialog()
    {
        _timeUpWinFlag = true;
        CommonDialog.ShowOK(string.Empty, Localization.Get("BATTLE_TIMEUP_MESSAGE"), ButtonColor.Green, Localization.Get("OTHER_BUTTON_OK"), () => { CloseTimeUpDialog(); });
    }

    /// <summary>
    /// Runs its body only once per dialog. For a raid boss it sends the help request that
    /// requestRaidBossHelp held back on time-up. Zeroing _waitCounter lets UpdateLoseWait move on
    /// in the same or the next frame.
    /// </summary>
    private void CloseTimeUpDialog()
    {
        if (_timeUpWinFlag)
        {
            if (checkRequestRaidBossHelp() && BattleDataManager.is_raid_boss)
            {
                RequestRaidHelp();
            }

            _waitCounter = 0f;
            CommonDialog.ClosePeekDialog(false);
            _timeUpWinFlag = false;
        }
    }
	
	/// <summary>
	/// GiveUp has no Update case, so battle steps stop while the dialog is up. Every character is
	/// set to Wait and frozen before the dialog opens.
	/// </summary>
	public void RequestGiveUp()
	{
		this.ChangeBattleSequence(eBattleSeq.GiveUp);
		Battle.CharaManager.AllChara().ReadonlyForEach(chara => {
			chara._animInfo.SetState(eCharaState.Wait);
			chara._animInfo.ChangeStopState(true);
		});
		this.ShowBattleCancelDialog();
		this._isGiveUp = true;
	}

	/// <summary>
	/// Returns true only for an enemy of the middle or short shooter move type that is still left
	/// of its shooter X threshold and finds no target on its line except ships.
	/// </summary>
	public bool IsMoveEnemyShooter(CharaBehavior chara)
	{
		if (chara._charaParamInfo.IsEnemyChara == false)
		{
			return false;
		}
		if (chara._battleParamInfo.moveType != MOVE_TYPE.MIDDLE_SHOOTER && chara._battleParamInfo.moveType != MOVE_TYPE.SHORT_SHOOTER)
		{
			return false;
		}
		if (GroundManager.GetGroundX(chara.transform.position) >= GroundManager.GetEnemyShooterMoveX(chara._battleParamInfo.moveType))
		{
			return false;
		}

		bool isFind = false;
		FindChara.FindLine(chara, chara._charaParamInfo.TargetCharaType, Constants.FIND_LINE).ForEach(fl => {
			if (fl.Chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
			{
				isFind = true;   // 移動不能な空母に対して、逃げるために走るのは、実装としても不自然
			}
		});
		if (isFind)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Converts both world positions to ground grid points: X from the whole vector and Z from the
	/// z value only. It then asks RouteManager for the path.
	/// </summary>
	public List<Point> CalcRoute(Vector3 start, Vector3 goal, bool isEnemy = false)
	{
		Point startPoint = new Point(GroundManager.GetGroundX(start), GroundManager.GetGroundZ(start.z));
		Point goalPoint = new Point(GroundManager.GetGroundX(goal), GroundManager.GetGroundZ(goal.z));
		return this._routeManager.CalcRoute(startPoint, goalPoint, isEnemy);
	}

	public void ReInitializeRoute()
	{
		this._routeManager.Initialize();
	}

	/// <summary>
	/// Each drop code 1, 2 or 3 produces one box of the matching type, and code 0 is skipped
	/// without using a box index. Any other code reuses the type of the previous item, which is
	/// Normal for the first. Example: drops [3,0,1] give a Gold box at index n and a Normal box at
	/// n+1, and _treasureNum grows by 2.
	/// </summary>
	public void ProduceTreasureBox(Vector3 pos, EnemyInfo enemyInfo, bool allDrop)
	{
		TreasureType type = TreasureType.Normal;

		List<int> dropList = this._dropManager.Drop(enemyInfo, allDrop);
		foreach (var item in dropList)
		{
			switch (item)
			{
				case 1: type = TreasureType.Normal; break;
				case 2: type = TreasureType.Silver; break;
				case 3: type = TreasureType.Gold;   break;
				case 0: continue;
			}

			_interfaceManager.GetBattleGUI().ProduceTreasureBox(this._treasureNum, pos, type);
			this._treasureNum++;
		}
	}

	/// <summary>
	/// Starts as true and turns false as soon as any enemy ship is dead. Under the BothSides rule a
	/// partly destroyed fleet still counts as alive: with 2 ships and 1 dead this returns true, and
	/// with both dead it returns false. With no enemy ships at all it returns true.
	/// </summary>
	public bool IsEnemyShipAlive()
	{
		int shipCount = 0;
		int deadCount = 0;
		bool enable = true;
		Battle.CharaManager.Search(Battle.TagChara.Enemy, Battle.TagMove.Ship, Battle.TagStatus.All).ReadonlyForEach(chara =>
		{
			if(!chara.IsAlive())
			{
				enable =false;
				deadCount ++;
			}
			shipCount ++;
		});

		if(BattleDataManager.battle.rule.rule == daBattleRule.HeavenRule.BothSides && deadCount < shipCount && !enable)
		{
			//両軍戦とかの対象は対象外
			enable = true;	
		}

		return enable;
	}

	/// <summary>
	/// Only zeroes hp on every enemy. Nothing here removes or deletes them.
	/// </summary>
	public void AllEnemyDestroy()
	{
		Battle.CharaManager.Search(Battle.TagChara.Enemy, Battle.TagMove.All, Battle.TagStatus.All).SafeForEach(chr =>
		{
			chr._battleParamInfo.hp = 0;
		});
	}

	// Use for Raid
	public void AddBonus(float tresure)
	{
		// Get bonus value.
		if (tresure > 0f)
		{
			// Zero and negative amounts are ignored.
			this._bonusTreasure += tresure;
		}
	}

	void Awake()
	{
        // Under a PVP rule the component disables itself and returns before registering as the
        // instance or setting up any battle state.
        enabled = !BattleDataManager.battle.rule.isPVP;
        if (!enabled)
        {
            return;
        }

        if (_instance == null)
        {
            _instance = this;
        }

		WinCondition.Create();
		// The restore speed starts equal to the live speed, so RestoreBattleSpeed returns to the
		// default until a permanent speed is chosen.
		this._gameSpeed = this._restoreSpeed = Constants.BATTLE_SPEED_DEFAULT;
		this._battleSeq = eBattleSeq.Init;
		this.GameSpeedSlowRatio = 1;
		this._treasureNum = 0;
		this._battleTime = 0;
		this._continueCount = 0;
		this._atkDamageRate = 3f;
		this._defDamageRate = 30f;

        _battleInfo = BattleDataManager.battle;

		this._routeManager = new RouteManager();
		this._dropManager = new DropManager();

		// Preloads every status-message texture into the battle texture cache under its short
		// name. OnDestroy and CoEndEpisode release the cache with Terminate.
		foreach (var key in Battle.UI.StatusMessage.typeMessagetName.Keys)
		{
			string texName = Battle.UI.StatusMessage.typeMessagetName[key];
			Battle.BattleTextureCache.Load(AssetPathUtil.BattleStatusTextureNameToFullPath(texName), texName);
		}

		SeManager.BattleInitialize();

		AbilityDataLog.Start("AbilityDataLog");

		// The object is created under this manager's parent, so it is a sibling and is not
		// destroyed along with this object.
		GameObject obj = new GameObject("countWork");
		obj.transform.parent = gameObject.transform.parent;
		obj.AddComponent<BattleKeepConnectWork>();
	}

	/// <summary>
	/// The managers are fetched here rather than in Awake; Start runs after the Awake calls of
	/// objects already in the scene.
	/// </summary>
	void Start()
	{
		this._groundManager = GroundManager.Get();
		this._enemyManager = EnemyManager.Get();
		this._playerManager = PlayerManager.Get();
		this._interfaceManager = InterfaceManager.Get();

		initialized = false;
	}

	/// <summary>
	/// CoNextScene also calls this directly before loading the next scene, so the teardown can run
	/// twice. Each singleton's Instance is checked for null before it is destroyed.
	/// </summary>
	void OnDestroy()
	{
		SeManager.BattleFinalize();

		if (Stage.SpStageManager.Instance != null)
		{
            Destroy(Stage.SpStageManager.Instance.gameObject);
		}

		if (CutinManager.Instance != null)
		{
            Destroy(CutinManager.Instance.gameObject);
		}

		if (Battle.UI.UIPartsManager.Instance != null)
		{
            Destroy(Battle.UI.UIPartsManager.Instance.gameObject);
		}

		if (Battle.Effect.EffectManager.Instance != null)
		{
			Destroy(Battle.Effect.EffectManager.Instance.gameObject);
		}

		if (Battle.CharaManager.Instance != null)
		{
			Destroy(Battle.CharaManager.Instance.gameObject);
		}
		
		if (MiniMapManager.Instance != null)
		{
			Destroy(MiniMapManager.Instance.gameObject);
		}

		Battle.BattleTextureCache.Terminate();

		WinCondition.Destroy();
	}

	/// <summary>
	/// Tutorial skipping is checked before the dispatch and can replace the current state. States
	/// with no case here (BattleReady, GiveUp, EventDirection, NextScene) do nothing per frame;
	/// they wait for a coroutine or callback to move on.
	/// </summary>
	void Update()
	{
		if (Tutorial.TutorialManager.IsTutorial)
		{
			if ((Tutorial.TutorialManager.IsSkipArea() || Tutorial.TutorialManager.IsSkipAreaBattle()))
			{
				// The excluded states keep a skip already under way from being restarted every
				// frame.
				if (_battleSeq != eBattleSeq.NextScene && _battleSeq != eBattleSeq.TutorialSkip && _battleSeq != eBattleSeq.TutorialSkipRequestWait)
				{
					// TutorialをSkipしたつもりでステージ追加すると終了しない問題に対処
					if (_enemyManager.TutorialController != null && _battleSeq != eBattleSeq.EndEpisode)
					{
                        this._enemyManager.TutorialController.Terminate();
					}

					this._battleSeq = eBattleSeq.TutorialSkip;
				}
			}
		}

        // SubtitleIn and LimitedPurchaseWait do no work per frame; a coroutine or a callback moves
        // them on.
        switch (this._battleSeq)
        {
            case eBattleSeq.Init: 
                // UpdateInit returns true, so it runs once and Init then idles until the download
                // callback switches to BeforeStory.
                if (this.initialized)
                    return;
                this.initialized = this.UpdateInit();
                break;

            case eBattleSeq.BeforeStory:      this.UpdateStory();            break;
            case eBattleSeq.SubtitleInit:     this.UpdateSubtitleWaitIn();   break;
            case eBattleSeq.SubtitleIn:                                      break;
            case eBattleSeq.SubtitleWait:     this.UpdateSubtitleWait();     break;
            case eBattleSeq.SubtitleOut:      this.UpdateSubtitleWaitOut();  break;
            case eBattleSeq.CharaAppearWait:  this.UpdateCharaAppearWait();  break;
            case eBattleSeq.Battle:           this.UpdateBattle();           break;
            case eBattleSeq.WinWait:          this.UpdateWinWait();          break;
            case eBattleSeq.ResultWin:        this.UpdateResultWin();        break;
            case eBattleSeq.EndEpisode:       this.UpdateEndEpisode();       break;
            case eBattleSeq.LoseWait:         this.UpdateLoseWait();         break;
            case eBattleSeq.ResultLose:       this.UpdateResultLose();       break;
            case eBattleSeq.ResultLoseWait:   this.UpdateResultLoseWait();   break;
            case eBattleSeq.RaidHelpWait:     this.UpdateRaidHelpWait();     break;
            case eBattleSeq.Continue:         this.UpdateContinue();         break;
            case eBattleSeq.ContinueWait:     this.UpdateContinueWait();     break;
            case eBattleSeq.LimitedPurchaseWait: this.UpdateLimitedPurchaseWait(); break;
            case eBattleSeq.TutorialSkip:         this.UpdateTutorialSkip();  break;
            case eBattleSeq.TutorialSkipRequestWait:  this.UpdateTutorialSkipRequestWait();         break;
        }
    }

    /// <summary>
    /// The steps run in this order: manual teardown, memory cleanup, recording the return scene,
    /// loading the bootstrap scene, saving the mission-select message, then the menu return
    /// request. Unity finishes LoadScene on a later frame, so the code after it still runs in this
    /// scene.
    /// </summary>
    private System.Collections.IEnumerator CoNextScene(ReturnMenuMain.ReturnSceneType returnScene)
	{
		OnDestroy();
		yield return ResourceLoader.CleanupMemory();
		
		ReturnMenuMain.ReturnScene = returnScene;
		// ReturnScene is assigned just before this load.
		UnityEngine.SceneManagement.SceneManager.LoadScene("bootstrap");

		// 優先度の高いメッセージを保存
		if (ReturnMenuMain.ReturnScene == ReturnMenuMain.ReturnSceneType.MissionSelect)
		{
			int questType = 1;      // とりあえず巡回ミッション
			if (BattleDataManager.quest_base != null)
			{
				questType = BattleDataManager.quest_base.type;
			}
			SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionController.ConvQuestType2TabType(questType));   // 呼び出し側でメッセージをチェックし、フレンド設定画面に戻るための情報を保持する
		}

		// Requests the return from battle to the menu as an object-type scene change.
		SceneManager.ReturnToScene(
			SceneManager.SceneList.BattleToMenu,
			SceneManager.Type.Object,
			false
			);
		// The sequence is already NextScene from the moment the scene change began, so Update
		// does not advance battle states from here on.
		this.ChangeBattleSequence(eBattleSeq.NextScene);
	}

	/// <summary>
	/// The screen is blacked out and covered, and UI, voices and the ability log are released
	/// before the sequence is switched. The state changes to NextScene before the coroutine starts,
	/// so Update stops advancing battle states right away.
	/// </summary>
	private void NextScene(ReturnMenuMain.ReturnSceneType returnScene)
	{
		Fade.SetColor(Color.black);
		this._interfaceManager.ClearAll();
		StaticManager.CloseQuitDialog();
		VoiceManager.UnloadAll();
		AbilityDataLog.End();

		Cover.Manager.SetActiveCover(true);
		this.ChangeBattleSequence(eBattleSeq.NextScene);
		StartCoroutine(this.CoNextScene(returnScene));
	}

	/// <summary>
	/// The order matters here: routes and the opening story are set up and BattleContext is applied
	/// before the subtitle and the ground. The cue sheets are then gathered and downloaded before
	/// BeforeStory. Role balance constants are loaded in the same frame whether or not the download
	/// has finished.
	/// </summary>
	private bool UpdateInit()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.BATTLE_INIT);
		
		MissionDataManager.Inst.ResetAllCache();
		this._routeManager.Initialize();
		this._enemyManager.PlayBeforeStory();
		this.ApplyBattleContext();

		this._interfaceManager.SetSubTitle(BattleDataManager.quest_base, Tutorial.TutorialManager.IsTutorial, Tutorial.TutorialManager.IsStoryBattle, BattleDataManager.BGMTitle, BattleDataManager.IsDebug);
		this._groundManager.Initialize(false);

		this._pauseCharaList.Clear();

		// バトル系のcriがないアセットバンドルの取得
		List<string> cueSheetPathList = new List<string>();
		// Only ids above 0 add a path; null units are skipped. A captain, when present, is added
		// without an id check.
		foreach (SSvUnit unit in BattleDataManager.party.unit)
		{
			if (unit == null) continue;
			if (unit.p_chip_bid > 0)
			{
				cueSheetPathList.Add(AssetPathUtil.PilotChipIDToCueSheetPath(unit.p_chip_bid));
			}
			if (unit.bid > 0)
			{
				cueSheetPathList.Add(AssetPathUtil.UnitIDToCueSheetPath(unit.bid));
			}
		}
		if (BattleDataManager.friend != null)
		{
			if (BattleDataManager.friend.p_chip_bid > 0)
			{
				cueSheetPathList.Add(AssetPathUtil.PilotChipIDToCueSheetPath(BattleDataManager.friend.p_chip_bid));
			}
			if (BattleDataManager.friend.bid > 0)
			{
				cueSheetPathList.Add(AssetPathUtil.UnitIDToCueSheetPath(BattleDataManager.friend.bid));
			}
		}
		if (BattleDataManager.party.cap != null)
		{
			cueSheetPathList.Add(AssetPathUtil.CaptainIDToCueSheetPath(BattleDataManager.party.cap.bid));
		}
		// With nothing to download the state advances at once; otherwise it advances in the
		// download's completion callback.
		if (cueSheetPathList.Count > 0)
		{
			CommonAssetManager assetManager = new CommonAssetManager(cueSheetPathList, true);
			assetManager.DownloadStart(() => {
				this.ChangeBattleSequence(eBattleSeq.BeforeStory);
			});
		}
		else
		{
			this.ChangeBattleSequence(eBattleSeq.BeforeStory);
		}



		// Constantsに値を代入 
		Constants.fighterBalance = DataContext.GetRoleBalanceData((int)eCharaRoleType.Fighter);
		Constants.tankBalance    = DataContext.GetRoleBalanceData((int)eCharaRoleType.Tanker);
		Constants.shooterBalance = DataContext.GetRoleBalanceData((int)eCharaRoleType.Shooter);
		Constants.cannonBalance  = DataContext.GetRoleBalanceData((int)eCharaRoleType.Cannon);
		Constants.braveBalance   = DataContext.GetRoleBalanceData((int)eCharaRoleType.Brave);
		Constants.allFighterBalance = DataContext.GetRoleBalanceData((int)eCharaRoleType.AllFighter);
		Constants.allShooterBalance = DataContext.GetRoleBalanceData((int)eCharaRoleType.AllShooter);

		_interfaceManager.RedrawUI();

		return true;
	}

	/// <summary>
	/// Does nothing until the opening story stops playing. It then starts the BGM, picks the
	/// subtitle wait, enters SubtitleInit, and sends the stamina-consume request that
	/// UpdateSubtitleWait waits for.
	/// </summary>
	private void UpdateStory()
	{
		if (!this._enemyManager.IsStoryPlaying)
		{
			EnesetList sett = BattleDataManager.GetNowEneset();



			// BGM
			if (sett != null && !StringExtensions.IsNullOrEmpty(sett.bgm))	BgmManager.StartByName(sett.bgm);
			else															BgmManager.StartByType(BGMType.BGM_B01);

			// A wait of 3 seconds applies only when a subtitle fade-in is shown; with 0 the
			// subtitle leaves as soon as the consume request succeeds.
			this._subtitleWaitCounter = 0;
			if (this._interfaceManager.ShowSubTitleIn())
			{
				this._subtitleWaitCounter = 3.0f; // フェードイン・フェードアウト待ち
			}
            this.ChangeBattleSequence(eBattleSeq.SubtitleInit);
			Indicator.StartActivityIndicator(Indicator.IndicatorType.Loading);

			// A tutorial marks the consume as done without contacting the server.
			if (Tutorial.TutorialManager.IsTutorial)
			{
				this.isSuccessConsumePoint = true;
				return;
			}

			if (connector_ == null)
			{
				connector_ = new ConnectBase();
			}

			// Cleared before each request, so only a successful callback lets the subtitle step
			// move on.
			isSuccessConsumePoint = false;
			if (BattleDataManager.is_raid_boss)
			{
				ServerWebRequestFunctions resp = GameUserConsumeBpRequest.Create(BattleDataManager.raid_boss_id, BattleDataManager.use_bp_num);
				connector_.Request(resp, callBackConsumePoint);
			}
			else
			{
				// The quest id goes in the first argument for normal quests and in the second for
				// seiha quests. For example, quest 50 gives (50,0) normally and (0,50) for seiha.
				int qid = BattleDataManager.seiha_base == null ? BattleDataManager.quest_id : 0;
				int alt = BattleDataManager.seiha_base != null ? BattleDataManager.quest_id : 0;
				ServerWebRequestFunctions resp = GameUserConsumeApRequest.Create(qid,alt);
				connector_.Request(resp, callBackConsumePoint);
			}
		}
	}

	/// <summary>
	/// A failed request leaves this false, and UpdateSubtitleWait keeps returning early.
	/// </summary>
	private bool isSuccessConsumePoint = false;
	private void callBackConsumePoint(bool success, ServerWebResponse resp)
	{
		if(success)
		{
			isSuccessConsumePoint = true;
		}
	}

	/// <summary>
	/// Starts the coroutine and leaves SubtitleInit in the same frame, so a second coroutine is not
	/// started on the next frame.
	/// </summary>
	private void UpdateSubtitleWaitIn()
	{
		StartCoroutine(this.CoUpdateSubtitleWaitIn());
		this.ChangeBattleSequence(eBattleSeq.SubtitleIn);
	}

	/// <summary>
	/// Waits for the subtitle fade-in, frees memory, then clears the ship area and spawns the party
	/// and the enemies behind the subtitle before showing it.
	/// </summary>
	private System.Collections.IEnumerator CoUpdateSubtitleWaitIn()
	{
		while (!this._interfaceManager.IsFinishShowSubTitleIn())
		{
			yield return null;
		}

		yield return ResourceLoader.CleanupMemory();

		this._groundManager.ClearShipArea();

		this._playerManager.GenerateParty(false, BattleDataManager.party, BattleDataManager.friend, BattleDataManager.friend_support, BattleDataManager.helper_type, BattleDataManager.battle.rule);
		this._enemyManager.StartGenerate();

		this._interfaceManager.ShowSubTitle();
		Indicator.StopActivityIndicator(Indicator.IndicatorType.Loading);

		this.ChangeBattleSequence(eBattleSeq.SubtitleWait);
	}

	/// <summary>
	/// The countdown starts only after the consume request has succeeded. A skip input zeroes it.
	/// Example: from 3.0 it reaches 0 after about three seconds of GetDeltaTime and then starts the
	/// fade-out.
	/// </summary>
	private void UpdateSubtitleWait()
	{
        if(isSuccessConsumePoint == false)
        {
            return;
        }

		if (this._interfaceManager.IsSkipSubtTitle())
		{
			this._subtitleWaitCounter = 0.0f;
		}

		this._subtitleWaitCounter -= GetDeltaTime();
		if (this._subtitleWaitCounter <= 0.0f)
		{
            this.ChangeBattleSequence(eBattleSeq.SubtitleOut);
            this._interfaceManager.ShowSubTitleOut();
		}
	}

	/// <summary>
	/// Once the fade-out ends, every player character starts its exAppear behavior and the cover is
	/// lifted. UpdateCharaAppearWait then waits for those behaviors to finish.
	/// </summary>
	private void UpdateSubtitleWaitOut()
    {
        if (this._interfaceManager.IsFinishShowSubTitleOut())
		{
			this.ChangeBattleSequence(eBattleSeq.CharaAppearWait);
			this._interfaceManager.HideSubTitle();

			Battle.CharaManager.Search(Battle.TagChara.Player, Battle.TagMove.Chara, Battle.TagStatus.All).ReadonlyForEach(chara =>
			{
				chara.SetExBehaviorMode(eBehaviorMode.exAppear);
			});

			Cover.Manager.SetActiveCover(false);
		}
	}

	private void UpdateCharaAppearWait()
	{
		// exPlayerAppearが終わってから、戦闘開始
		// ここまでで各キャラに起動しているexAppearが終了するまで待つ
		if (Battle.CharaManager.Search(Battle.TagChara.Player, Battle.TagMove.Chara, Battle.TagStatus.Active).Any(chara=>
		{
			return chara.IsExAppearBehavior();
		}))
		{
			return;
		}

		// Battle time starts counting now, except under the PvPDefault rule.
		if (BattleDataManager.battle.rule.rule != daBattleRule.HeavenRule.PvPDefault)
		{
			this._isSetupFinish = true;
		}
		else {
			this._isSetupFinish = false;
		}

		CutinManager.RedrawUI();

		this.ChangeBattleSequence(eBattleSeq.Battle);
		this._enemyManager.PlayGame();

		Heaven.ToolLog.SetLogAction(LogActionDef.BATTLE_GAME_START_NORMAL);
	}

	private void UpdateBattle()
	{
		// Escape opens the pause dialog only when the game is not already paused and no tutorial
		// menu exists.
		if (Input.GetKeyUp(KeyCode.Escape) && false == this.IsGamePause && SingletonBase<Tutorial.TutorialMenuBase>.Instance == null)
		{
			this._interfaceManager._panelBattleGUI.OnPauseButton(null);
		}

		if (this.EnableUpateTime())
		{
			this.UpdateTime();
		}

		bool isWin      = this._enemyManager.IsWin;
		bool isLose     = this._enemyManager.IsLose;
		bool isTimeUpLose = this._enemyManager.IsTimeUpLose;
		bool isOverLine = this._enemyManager.IsOverLine;

		// Reset every frame, so only a loss detected in this frame leaves the 3-second countdown
		// for UpdateLoseWait.
		this._waitCounter = 0f;

		// かんたんな勝敗判定
		if (isLose)
		{
			// A loss is checked before a win, so a frame that reports both takes the lose path.
			Cover.Manager.SetActiveCover(true);
			_waitCounter = 3f;
			// On a time-up loss the dialog is shown and the raid help send is held back until it
			// closes.
			if (isTimeUpLose)
			{
				ShowTimeUpDialog();
			}
			requestRaidBossHelp(isTimeUpLose);
			this.ChangeBattleSequence(eBattleSeq.LoseWait);
		}
		else if (isWin)
		{
			// A win with the defeat-all condition also shakes the camera and drops to slow speed.
			Cover.Manager.SetActiveCover(true);
			this.ChangeBattleSequence(eBattleSeq.WinWait);
            if (this._enemyManager.IsWinCond((int) WinCondition.Type.DEFEAT_ALL))
            {
                CameraManager.Get().SetShake(1.0f, 0.4f);
                this.SetBattleSpeed(BattleManager.BATTLE_SPEED.SLOW);
            }
		}

        // Runs on the frame the battle ends in either direction. SetBattleSpeed does not write to
        // BattleContext, so a later ApplyBattleContext brings back the player's chosen speed.
        if (_battleSeq != eBattleSeq.Battle)
        {
			_enemyManager.EnemyWarningDelete();

            SetBattleSpeed(BATTLE_SPEED.SLOW);
			_playerManager.ShowBattleShipAttackBtn(false);
        }
		//マップチップを使用する敵を動かすメソッド
		this._groundManager.MapchipsActionUpdate(Battle.CharaManager.AllChara().Copy(), Time.deltaTime);
		UpdateSkillStatusGauge();
	}

	/// <summary>
	/// Works out which characters the current player character's skill or mind would hit, then
	/// turns each living active character's hit icon on or off to match. With no current player
	/// character the list is empty and red is passed, so every icon is off.
	/// </summary>
	private void UpdateSkillStatusGauge()
	{
		if (BattleDataManager.battle.rule.isPVP)
		{
			return;
		}

		Color col = Color.red;
		List<CharaBehavior> dispList = new List<CharaBehavior>();
		dispList.Clear();

		CharaBehavior chara = Battle.CharaManager.Current;

		BattleParam b_param = (chara != null) ? chara._battleParamInfo : null;

		// The skill range takes priority: it is shown when the marker is in SkillOff, SkillOn or
		// SelectCharaON. Otherwise the mind range is shown when it is on.
		if (chara != null && !chara._charaParamInfo.IsEnemyChara && b_param != null)
		{
			if (chara._marker.RangeStage == CharaMarker.DispRangeState.SkillOff || chara._marker.RangeStage == CharaMarker.DispRangeState.SkillOn || chara._marker.RangeStage == CharaMarker.DispRangeState.SelectCharaON)
			{
				col = Constants.GetSkillColor(chara._battleParamInfo.skill.color);
				dispList = FindChara.GetSkillHitChara(chara, 0.65f);
			}
			else if (chara._marker.MindRangeState == CharaMarker.DispMindRangeState.On)
			{
				eDirectionType direc = Constants.GetDefaultDirectionType(chara._charaParamInfo.type);

				if (b_param.mind.id == 4 && chara._moveInfo.enemyTarget != null)
				{
					//自爆だけ敵の見ている方向が起点
					//方向は敵に向かう方向です
					direc = Constants.CalcAttackDirectionType(chara, chara._moveInfo.enemyTarget);
				}

				col = Constants.GetSkillColor(chara._battleParamInfo.mind.color);

				switch (chara._battleParamInfo.mind.id)
				{
					case 1:
						// 自分単体にカーソル
						dispList.Add(chara);
						break;

					case 2:
						// 周辺の味方全員
						float dirVal2 = direc == eDirectionType.LEFT ? 1.0f : -1.0f;
						// The sign of the length follows the facing: LEFT gives +1 and any other
						// direction gives -1. For example, a length of 5 becomes 5 facing left and
						// -5 otherwise.
						var findlist2 = FindChara.FindNearFront(chara, eCharaType.PLAYER, (float)b_param.mind.range, (float)b_param.mind.length * dirVal2);
						findlist2.ForEach(tgt => { dispList.Add(tgt.Chara); });
						break;

					case 4:
						// 周辺の敵全員
						float dirVal4 = direc == eDirectionType.LEFT ? 1.0f : -1.0f;
						var findlist4 = FindChara.FindNearFront(chara, eCharaType.ENEMY, (float)b_param.mind.range, (float)b_param.mind.length * dirVal4);
						findlist4.ForEach(tgt => { dispList.Add(tgt.Chara); });
						break;

					case 3:
						// 味方全員
						Battle.CharaManager.Search(eCharaType.PLAYER, Battle.TagMove.All, Battle.TagStatus.AliveActive).SafeForEach(ch => { dispList.Add(ch); });
						break;

					case 5:
						// 敵全員
						Battle.CharaManager.Search(eCharaType.ENEMY, Battle.TagMove.All, Battle.TagStatus.AliveActive).SafeForEach(ch => { dispList.Add(ch); });
						break;

					case 6:
						// 混乱
						CharaBehavior conf = FindChara.GetWeakChara(eCharaType.PLAYER);
						if (conf != null)
						{
							dispList.Add(conf);
						}
						break;
				}
			}
		}

		// Every living active character is visited, so icons from the previous frame are cleared
		// as well as set.
		Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.Chara, Battle.TagStatus.AliveActive).SafeForEach(ch =>
		{
			if (ch._statusGauge != null)
			{
				ch._statusGauge.SetSkillHitIcon(dispList.Contains(ch), col);
			}
		});
	}

	/// <summary>
	/// Waits until no active enemy remains. It then locks in the win, deactivates all characters,
	/// sends the result request with 1 as the win value, and starts the win logo that
	/// UpdateResultWin waits on.
	/// </summary>
	private void UpdateWinWait()
	{
        var all = Battle.CharaManager.Search(Battle.TagChara.Enemy, Battle.TagMove.All, Battle.TagStatus.Active);
        bool isEnemyAllDie = all.Count() <= 0;
		if (isEnemyAllDie)
		{
			this.ChangeBattleSequence(eBattleSeq.ResultWin);
			this._playerManager.ExecResult();

			Battle.CharaManager.AllChara().SafeForEach(
                chara => chara.SetActive(false, true));

			// クエストの戦闘結果取得開始
			requestQuestResult(1);

			// Achievement報告
			SocialAchievement.ReportAchievement(10002);

			SeManager.PlaySE(Battle.Sound.SEBattleDef.RESULT_WIN, false);
			PanelResultManager.Show(PanelResultManager.ResultPanelType.WIN_LOGO);

			Heaven.ToolLog.SetLogAction(LogActionDef.BATTLE_LOGO_WIN_START);
		}
	}
	/// <summary>
	/// Tears down most of the battle objects in the same way as OnDestroy, but without
	/// UIPartsManager or WinCondition. It also hides the main battle panel and then plays the
	/// closing story; EndEpisode waits for that story to end.
	/// </summary>
	System.Collections.IEnumerator CoEndEpisode()
	{
        Battle.CharaManager.AllChara().SafeForEach(
			cb => Object.Destroy(cb.gameObject));

		SeManager.BattleFinalize();

		if (Stage.SpStageManager.Instance != null)
		{
			Destroy(Stage.SpStageManager.Instance.gameObject);
		}

		if (CutinManager.Instance != null)
		{
			Destroy(CutinManager.Instance.gameObject);
		}

		this._interfaceManager._transPanelBattleMain.gameObject.SetActive(false);

		if (Battle.Effect.EffectManager.Instance != null)
		{
			Destroy(Battle.Effect.EffectManager.Instance.gameObject);
		}

		if (Battle.CharaManager.Instance != null)
		{
			Destroy(Battle.CharaManager.Instance.gameObject);
		}

		if (MiniMapManager.Instance != null)
		{
			Destroy(MiniMapManager.Instance.gameObject);
		}

		Battle.BattleTextureCache.Terminate();

		yield return ResourceLoader.CleanupMemory();

		// The state changes only after the story has started, so UpdateEndEpisode does not see a
		// story that has not yet begun.
		this._enemyManager.StoryManager.Start(1, false, true);
		this.ChangeBattleSequence(eBattleSeq.EndEpisode);
	}

	/// <summary>
	/// Waits for the result request to succeed and for the result panels to reach END. It then
	/// records the pickup values from the response type and runs the fever direction if the
	/// response asks for one before the closing episode.
	/// </summary>
	private void UpdateResultWin()
	{
		// A request that is still running, or one that failed, keeps this step waiting.
		if (waitQuestResult())
		{
			return;
		}

		// While no result panel manager exists, this step does nothing.
		if (PanelResultManager.Instance != null)
		{
			if (PanelResultManager.Instance.CurrentType != PanelResultManager.ResultPanelType.END)
			{
				return;
			}
			// Reset first, so a failed or missing response leaves the pickup values at 0.
			PickupGashaIntroduction.BattleResultResGGID        = 0;
			PickupGashaIntroduction.BattleResultIsPilotNewFirstClear = 0;
			if (this.ResultConnecter != null)
			{
				switch(this.ResultConnecter.ResponseType)
				{
				case QuestResult.ResultDispType.QUEST:
					if (!this.ResultConnecter.IsSuccess)
					{
						break;
					}
					GameQuestResultResponse v = ResultConnecter.Response as GameQuestResultResponse;
					PickupGashaIntroduction.BattleResultResGGID       = v.gg_id;
					PickupGashaIntroduction.BattleResultIsPilotNewFirstClear = v.is_new_p;
					break;
					
				case QuestResult.ResultDispType.QUEST_SEIHA:
					if (!this.ResultConnecter.IsSuccess)
					{
						break;
					}
					GameQuestSeihaResultResponse s = ResultConnecter.Response as GameQuestSeihaResultResponse;
					PickupGashaIntroduction.BattleResultResGGID       = s.gg_id;
					PickupGashaIntroduction.BattleResultIsPilotNewFirstClear = s.is_new_p;
					break;
					
				case QuestResult.ResultDispType.QUEST_RAID:
					if (!this.ResultConnecter.IsSuccess)
					{
						break;
					}
					GameRaidResultResponse r = ResultConnecter.Response as GameRaidResultResponse;
					PickupGashaIntroduction.BattleResultResGGID       = r.gg_id;
					break;
				}
			}
			System.Action EndBattle = () => 
			{
				this.StartCoroutine(this.CoEndEpisode());
			};
			int feverType = 0;
			float feverRate = 0.0f;
			// Fever data is read only from a successful normal quest response.
			if (this.ResultConnecter != null && this.ResultConnecter.IsSuccess && this.ResultConnecter.ResponseType == QuestResult.ResultDispType.QUEST)
			{
				GameQuestResultResponse rs2 = ResultConnecter.Response as GameQuestResultResponse;
				feverType = rs2.touha_fever;
				feverRate = rs2.touha_fever_rate;
			}
			// EventDirection has no Update case, so the win steps pause until the direction's
			// callback starts the episode end.
			if (feverType != 0)
			{
				ChangeBattleSequence(eBattleSeq.EventDirection);

				// A fever type of 1 plays the FEVER direction, and any other nonzero value plays
				// SUPPORT.
				var fType = feverType == 1 ? Battle.UI.EventDirectionType.FEVER : Battle.UI.EventDirectionType.SUPPORT ;
				Battle.UI.EventDirection.CreateFeverDirectionAndPlay(fType, feverRate, ()=>{
					EndBattle();
				});
			}
			else
			{
				EndBattle();
			}
		}
	}

	/// <summary>
	/// Leaves for the quest-clear menu once the closing story stops playing.
	/// </summary>
	private void UpdateEndEpisode()
    {
        if (!this._enemyManager.StoryManager.IsPlaying)
        {

            {
                this.NextScene(ReturnMenuMain.ReturnSceneType.QuestClear);
            }
        }
    }

	/// <summary>
	/// After the 3-second countdown, closes any open time-up dialog and waits for the raid help
	/// send. It then ends the lose flow at once for vs play, or sets up the lose result, where the
	/// raid help dialog may take over before the continue offer.
	/// </summary>
	private void UpdateLoseWait()
	{
		this._waitCounter -= GetDeltaTime();
		if (this._waitCounter > 0f)
		{
			return;
		}

		// Closing here covers the case where the player has not tapped OK; the flag keeps it from
		// running twice.
		CloseTimeUpDialog();

		if (waitRaidHelpResult())
		{
			return;
		}

		this._interfaceManager.GetBattleGUI().DisableGUI();

		if (BattleDataManager.IsVsPlay)
		{
			// 対戦は負け演出がない
			this.ChangeBattleSequence(eBattleSeq.ResultLoseWait);
		}
		else
		{
			// The controller must exist before CreateRaidHelpDlg or CheckContinue, because both
			// lead to states that read it.
			this._resultLose = new Battle.ResultLoseController();

			if (CreateRaidHelpDlg())
			{
				return;
			}

			this.CheckContinue();

			this.ChangeBattleSequence(eBattleSeq.ResultLose);
		}
	}

	/// <summary>
	/// A chosen continue restores the battle in place: counters rise, skill pauses are cleared,
	/// party and enemies are reset, and mana is given back. Hit-stop and bones are reset, the saved
	/// auto and speed settings are reapplied, and the battle resumes. Otherwise the step waits for
	/// the lose panels to reach END and then sends the result with 0 as the win value.
	/// </summary>
	private void UpdateResultLose()
	{
		if (this._resultLose.IsContinueSelected)
		{
			this._resultLose = null;
			// The count is sent in later result requests. A raid boss also raises its own continue
			// counter.
			this._continueCount++;

			if (BattleDataManager.is_raid_boss)
			{
				BattleDataManager.raid_boss_continue_count++;
			}

			ForceSkillPauseReset();

			_playerManager.ContinueParty();
			_enemyManager.ContinueEnemy();
			_enemyManager.UpdateCaptaimManaCount();

			// Each living player character other than a guest adds mana for the element of its job
			// type.
			Battle.CharaManager.Search(Battle.TagChara.Player, Battle.TagMove.Chara, Battle.TagStatus.Alive).ReadonlyForEach(
				chara=>
				{
					if (chara._battleParamInfo.helperType == HelperType.Guest)
					{
						return;
					}
					_playerManager.AddMana(Constants.ConvertToElementType(chara._battleParamInfo.jobType), true);
				}
			);

			Battle.CharaManager.Search(Battle.TagChara.All, Battle.TagMove.Chara, Battle.TagStatus.All).ReadonlyForEach(chara =>
			{
				chara.ChangeHitStopState(false);
				if (chara._boneRoot != null)
				{
					chara._boneRoot.ResetLocalTransform();
				}
			});

			Cover.Manager.SetActiveCover(false);

			// Brings back the auto and speed choices stored in BattleContext; the loss forced slow
			// speed without updating them.
			this.ApplyBattleContext();
			this.ChangeBattleSequence(eBattleSeq.Battle);
		}
		else if (PanelResultManager.Instance != null)
		{
			if (PanelResultManager.Instance.CurrentType != PanelResultManager.ResultPanelType.END)
			{
				return;
			}

			this.requestQuestResult(0);
			this.ChangeBattleSequence(eBattleSeq.ResultLoseWait);

			Heaven.ToolLog.SetLogAction(LogActionDef.BATTLE_LOGO_LOSE_START);
		}
	}

	/// <summary>
	/// Waits for the result request and then leaves: a give-up goes straight to mission select, and
	/// any other loss goes through the purchase offer first.
	/// </summary>
	private void UpdateResultLoseWait()
	{
		if (waitQuestResult())
		{
			return;
		}
		if (this._isGiveUp)
		{
			this.NextScene(ReturnMenuMain.ReturnSceneType.MissionSelect);
		}
		else
		{
			this.OpenLimitedPurchase();
		}
	}

	/// <summary>
	/// ヘルプ依頼エラー処理
	/// </summary>
	private void RaidHelpErrorForceResultLose()
	{
		// A new controller with no continue option; ContinueWait then waits for the give-up
		// choice.
		this._resultLose = new Battle.ResultLoseController();
		this._resultLose.InitNoContinue();

		this.ChangeBattleSequence(eBattleSeq.ContinueWait);

	}

	/// <summary>
	/// コンティニューエラーダイアログ生成
	/// </summary>
	/// <returns></returns>
	private bool CreateRaidHelpDlg()
	{
		// Returns true only when this player's own raid boss has a successful lose response with
		// raid data. In that case the help scene opens and RaidHelpWait takes over. Any other
		// response type fails the as-cast and falls through to false.
		_helpWinErrorFlag = false;
		if (BattleDataManager.is_raid_boss)
		{
			if (BattleDataManager.raid_boss_own)
			{
				if (this._resultConnecter != null)
				{
					if (this._resultConnecter.IsSuccess)
					{
						// The help scene is built from the first raid entry in the response.
						GameRaidLoseResponse response = this.ResultConnecter.Response as GameRaidLoseResponse;
						if (response != null)
						{
							SSvRaidBossInfo data = response.raid_list[0];
							bool isGuild = (response.is_guild > 0);
							EventRaidRequestHelpMain.CreateAdditiveScene(EventRaidRequestHelpMain.TYPE.FAIL_SUBJUGATION,data,isGuild, delegate(EventRaidRequestHelpData dic) {
									if(dic.HelpOfferErrorExit())
									{
										this._helpWinErrorFlag = true;
									}
									this._helpWinFlag = false;
							});

							this._helpWinFlag = true;
							this.ChangeBattleSequence(eBattleSeq.RaidHelpWait);
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// 依頼ダイアログ監視
	/// </summary>
	private void UpdateRaidHelpWait()
	{
		// Once the help scene closes, an error leads to a forced lose with no continue; otherwise
		// the normal continue offer follows.
		if (! this._helpWinFlag)
		{
			if (! this._helpWinErrorFlag)
			{
				this.ChangeBattleSequence(eBattleSeq.Continue);
			}
			else
			{
				this._resultLose.InitNoContinue();
				this.ChangeBattleSequence(eBattleSeq.ContinueWait);
			}
		}
	}

	private void OpenLimitedPurchase()
	{
		// Without any result connector there is no offer to show, so the player goes straight to
		// mission select.
		if (this.ResultConnecter == null)
		{
			this.NextScene(ReturnMenuMain.ReturnSceneType.MissionSelect);
			return;
		}

		// The offer list is read from the response type that matches the battle mode. A failed
		// request leaves it null, and null is still passed on.
		SSvCpProductDataOffer[] offerInfo = null;
		if(BattleDataManager.is_raid_boss)
		{
			if (this.ResultConnecter.IsSuccess)
			{
				GameRaidResultResponse rs2 = ResultConnecter.Response as GameRaidResultResponse;
				offerInfo = rs2.offer;
			}
		}
		else if(BattleDataManager.seiha_base != null)
		{
			if (this.ResultConnecter.IsSuccess)
			{
				GameQuestSeihaResultResponse rs2 = ResultConnecter.Response as GameQuestSeihaResultResponse;
				offerInfo = rs2.offer;
			}
		}
		else
		{
			if (this.ResultConnecter.IsSuccess)
			{
				GameQuestResultResponse rs2 = ResultConnecter.Response as GameQuestResultResponse;
				offerInfo = rs2.offer;
			}
		}


		
		// Closing the purchase scene is the only exit from LimitedPurchaseWait.
		PurchaseCpMain.CreateAdditiveSceneSpecialOffer(offerInfo,delegate(int cp) {
			this.NextScene(ReturnMenuMain.ReturnSceneType.MissionSelect);
		}, null);

		this.ChangeBattleSequence(eBattleSeq.LimitedPurchaseWait);
	}

	private void UpdateLimitedPurchaseWait()
	{
	}

	private void UpdateContinue()
	{
		this.CheckContinue();

		this.ChangeBattleSequence(eBattleSeq.ContinueWait);
	}

	private void CheckContinue()
	{
		if (BattleDataManager.IsContinueEnable)
		{
            // The continue option is always set up without a cost purchase here.
            bool isCostPurchase = false;
			this._resultLose.InitContinueSelect(isCostPurchase);
		}
		else
		{
			this._resultLose.InitNoContinue();
		}
	}

    private void UpdateContinueWait()
    {
        // Both choices go back to ResultLose, which resumes the battle or, on give-up, waits for
        // the panels and sends the result.
        if (this._resultLose.IsContinueSelected || this._resultLose.IsGiveUpSelected)
        {
            this.ChangeBattleSequence(eBattleSeq.ResultLose);
        }
    }

	private void UpdateTutorialSkip()
	{
		// Writes _battleSeq directly rather than calling ChangeBattleSequence, so no sequence
		// event fires for the skip states.
		if (Tutorial.TutorialManager.IsSkipAreaBattle())
		{
			Tutorial.TutorialManager.RequestNextAreaSkip();
		}

		this._battleSeq = eBattleSeq.TutorialSkipRequestWait;
	}

	private void UpdateTutorialSkipRequestWait()
	{
		// Unpauses first so that Time.timeScale is restored before the scene changes.
		this.PauseGame(false);

		// Because the state is already NextScene, the ChangeBattleSequence call inside NextScene
		// sees no change and sends no event.
		this._battleSeq = eBattleSeq.NextScene;
		this.NextScene(ReturnMenuMain.ReturnSceneType.Tutorial);
	}

    private void UpdateTime()
    {
        // Uses GetDeltaTime, the same step that drives the subtitle and lose countdowns.
        this._battleTime += GetDeltaTime();
    }

    public bool EnableUpateTime()
    {
        bool enable = false;
        // Any skill stop reported for no particular character blocks the timer.
        if (this._interfaceManager.ContinueSkillStop(null))
        {
            enable = true;
        }
        // "true == IsStoryPlaying == false" groups from the left as (true == IsStoryPlaying) ==
        // false, which means no story is playing. Time advances only with no skill pause, no
        // story, setup finished and no skill stop.
        if ( IsSkillPause == false && true == this._enemyManager.IsStoryPlaying == false && this._isSetupFinish && enable == false)
        {
            return true;
        }

        return false;

    }

    public bool IsHitStopTimeDecrease()
    {
        // True when a skill stop or skill pause is active and the game itself is not paused.
        bool remove = false;
        if (this._interfaceManager.ContinueSkillStop(null))
        {
            remove = true;
        }
        if(remove || _isSkillPause)
        {
            if(!this.IsGamePause)
            {
                return true;
            }
        }
        return false;
    }

    public bool EnableBulletRanbuBehavior(CharaBehavior _parentChara)
    {
        // Bullet barrages run freely when nothing is stopped. During a stop or pause, only the
        // cut-in character keeps firing, and only while in a skill pause and not a game pause.
        if(this._interfaceManager.ContinueSkillStop(_parentChara)
            || this.IsGamePause == true)
        {
            if(false == this.IsGamePause && _isSkillPause && IsCutinChara(_parentChara))
            {
                return true;    // カットイン演出中のキャラだけが、弾幕を継続。
            }
            else
            {
                return false;
            }
        }

        return true;
    }


    public bool IsWaitAutoSkill()
    {
        // Returns false until battle time reaches the stored time. Example: UpdateWaitAutoSkill at
        // 10 s stores 13, so this is false at 12 s and true from 13 s. Battle time stands still
        // during pauses, so they lengthen the wait.
        if (_waitAutoSkillTime > _battleTime)
        {
            return false;
        }
        return true;
    }

    public void UpdateWaitAutoSkill()
    {
        _waitAutoSkillTime = _battleTime + 3.0f;
    }

    private void ChangeBattleSequence(eBattleSeq nextSequence, bool notifyForced = false)
	{
		// Setting the same state again does nothing unless notifyForced is passed.
		if (nextSequence != this._battleSeq || notifyForced)
		{
			this._battleSeq = nextSequence;

			// The UI panel refresh is inside the listener check, so it happens only when someone
			// has subscribed.
			if (OnBattleSequenceChange != null)
			{
				OnBattleSequenceChange(this._battleSeq);
                this._interfaceManager.UpdatePanel();
			}
		}
	}

	public delegate void GamePauseModeChangeEvent(bool isGamePausing);
	/// <summary>
	/// These events are static, so subscribers stay attached beyond any one manager instance.
	/// </summary>
	public static GamePauseModeChangeEvent OnGamePauseModeChange = null;

	public delegate void BattleModeChangeEvent(bool isAutoPlayEnable, BATTLE_SPEED battleSpeed, bool isFullAutoPlayEnable);
	public static BattleModeChangeEvent OnBattleModeChange = null;

	/// <summary>
	/// The declaration order sets the numeric values, starting from Init at 0.
	/// </summary>
	public enum eBattleSeq
	{
		Init = 0,
		BeforeStory,
		BattleReady,
		SubtitleInit,
		SubtitleIn,
		SubtitleWait,
		SubtitleOut,
		CharaAppearWait,
		Battle,
		GiveUp,
		WinWait,
		LoseWait,
		ResultWin,
		EventDirection,
		EndEpisode,
		ResultLose,
		ResultLoseWait,
		RaidHelpWait,
		Continue,
		ContinueWait,
		LimitedPurchaseWait,
		TutorialSkip,
		TutorialSkipRequestWait,
		NextScene,
	}

	public delegate void BattleSequenceChangeEvent(eBattleSeq current);
	public static BattleSequenceChangeEvent OnBattleSequenceChange = null;

    #region serverConnet
	/// <summary>
	/// Skipped for debug, a tutorial that is not a story battle, and vs play; in those cases
	/// _resultConnecter keeps its earlier value. Otherwise a new connector is created and one of
	/// three requests is chosen: raid result, seiha play when the quest type is 13, or normal quest
	/// play. Callers pass 1 for a win and 0 for a loss.
	/// </summary>
	void requestQuestResult(int winResult)
	{
		if (BattleDataManager.IsDebug) { return; }
		if (Tutorial.TutorialManager.IsTutorial && !Tutorial.TutorialManager.IsStoryBattle) { return; }
		if (BattleDataManager.IsVsPlay)
		{
			//<本番コード>VsプレイならQuestResult通信を行わない
			return;
		}
		_resultConnecter = new GameQuestResultConnector();
		if (BattleDataManager.is_raid_boss)
		{
			_resultConnecter.RequestRaidResult(
				winResult,
				BattleDataManager.raid_boss_id,
				this._enemyManager.RaidDamage, _dropManager.DropIDList,
				BattleDataManager.pt,
				this._continueCount,
				(int) _battleTime,
				() =>
				{
					NextScene(ReturnMenuMain.ReturnSceneType.Title);
				}
			);
		}
		else
		{
			// The two quest requests differ only in the time sent: seiha sends whole battle
			// seconds, and a normal quest sends the rounded-up mission timers added together. For
			// example, 12.2 and 3.5 give 13 + 4 = 17.
			if (BattleDataManager.quest_base.type == 13)
			{
				_resultConnecter.RequestGameQuestSeihaPlay(
					BattleDataManager.pt,
					BattleDataManager.quest_id,
					winResult,
					this._continueCount,
					this._enemyManager.GetCurrentWave(),
					_dropManager.DropIDList,
					MissionDataManager.Inst.MaximumDamage,
					MissionDataManager.Inst.SkillCountAttacker,
					MissionDataManager.Inst.SkillCountShooter,
					MissionDataManager.Inst.SkillCountDefender,
					MissionDataManager.Inst.SkillCountBrvs,
					MissionDataManager.Inst.SkillCountCnns,
					MissionDataManager.Inst.SkillHitCount,
					MissionDataManager.Inst.MindCount,
					0,
					MissionDataManager.Inst.ShipRecoveryCount,
					MissionDataManager.Inst.KilledEnemyCount,
					MissionDataManager.Inst.UnitAttribute,
					MissionDataManager.Inst.KilledEnemyShipCount,
					new int[0],
					MissionDataManager.Inst.CriticalCount,
					(int)_battleTime,
					MissionDataManager.Inst.SkillFinishedType,
					MissionDataManager.Inst.DeadCount > 0 ? 0 : 1,
					MissionDataManager.Inst.ShipAttackedCount > 0 ? 0 : 1,
					MissionDataManager.Inst.ChainCombo,
					MissionDataManager.Inst.ParalysisCount,
					MissionDataManager.Inst.PoisonCount,
					MissionDataManager.Inst.BlindCount,
					MissionDataManager.Inst.SlowCount,
					MissionDataManager.Inst.ParalysisRecoverCount,
					MissionDataManager.Inst.PoisonRecoverCount,
					MissionDataManager.Inst.BlindRecoverCount,
					MissionDataManager.Inst.SlowRecoverCount,
					MissionDataManager.Inst.UsedAutoPlay,
					MissionDataManager.Inst.UsedSpeedMode,
					MissionDataManager.Inst.AreaSkillKilled,
					MissionDataManager.Inst.GuardCounter,
					MissionDataManager.Inst.AvoidCounter,
					MissionDataManager.Inst.ShipHP,
					MissionDataManager.Inst.AreaIntrusion,
					MissionDataManager.Inst.SPDead > 0 ? 0 : 1,
					MissionDataManager.Inst.SPKillEnemyCount,
					() =>
					{
						NextScene(ReturnMenuMain.ReturnSceneType.Title);
					}
				);
				DebugMenu.QuestAging.DropComp(_dropManager.DropList);
			}
			else
			{
				_resultConnecter.RequestGameQuestPlay(
					BattleDataManager.pt,
					BattleDataManager.quest_id,
					winResult,
					this._continueCount,
					this._enemyManager.GetCurrentWave(),
					_dropManager.DropIDList,
					MissionDataManager.Inst.MaximumDamage,
					MissionDataManager.Inst.SkillCountAttacker,
					MissionDataManager.Inst.SkillCountShooter,
					MissionDataManager.Inst.SkillCountDefender,
					MissionDataManager.Inst.SkillCountBrvs,
					MissionDataManager.Inst.SkillCountCnns,
					MissionDataManager.Inst.SkillHitCount,
					MissionDataManager.Inst.MindCount,
					0,
					MissionDataManager.Inst.ShipRecoveryCount,
					MissionDataManager.Inst.KilledEnemyCount,
					MissionDataManager.Inst.UnitAttribute,
					MissionDataManager.Inst.KilledEnemyShipCount,
					new int[0],
					MissionDataManager.Inst.CriticalCount,
					(int)(Mathf.CeilToInt(MissionDataManager.Inst.Timer) + Mathf.CeilToInt(MissionDataManager.Inst.SaveTimer)),
					MissionDataManager.Inst.SkillFinishedType,
					MissionDataManager.Inst.DeadCount > 0 ? 0 : 1,
					MissionDataManager.Inst.ShipAttackedCount > 0 ? 0 : 1,
					MissionDataManager.Inst.ChainCombo,
					MissionDataManager.Inst.ParalysisCount,
					MissionDataManager.Inst.PoisonCount,
					MissionDataManager.Inst.BlindCount,
					MissionDataManager.Inst.SlowCount,
					MissionDataManager.Inst.ParalysisRecoverCount,
					MissionDataManager.Inst.PoisonRecoverCount,
					MissionDataManager.Inst.BlindRecoverCount,
					MissionDataManager.Inst.SlowRecoverCount,
					MissionDataManager.Inst.UsedAutoPlay,
					MissionDataManager.Inst.UsedSpeedMode,
					MissionDataManager.Inst.AreaSkillKilled,
					MissionDataManager.Inst.GuardCounter,
					MissionDataManager.Inst.AvoidCounter,
					MissionDataManager.Inst.ShipHP,
					MissionDataManager.Inst.AreaIntrusion,
					MissionDataManager.Inst.SPDead > 0 ? 0 : 1,
					MissionDataManager.Inst.SPKillEnemyCount,
					() =>
					{
						NextScene(ReturnMenuMain.ReturnSceneType.Title);
					}
				);
				DebugMenu.QuestAging.DropComp(_dropManager.DropList);
			}
		}
	}

	bool waitQuestResult()
	{
		// With no connector there is nothing to wait for. A running request waits, a failed
		// request also waits, and only a successful one lets the caller go on.
		if (this._resultConnecter == null)
		{
			return false;
		}

		if (this._resultConnecter.IsConnecting)
		{
			return true;
		}
		else
		{
			if (!this._resultConnecter.IsSuccess)
			{
				return true;
			}
		}
		return false;
	}

	//レイドへルプ依頼を送信する
	private void requestRaidBossHelp(bool timeUp)
	{
		if (checkRequestRaidBossHelp() == false)
		{
			return;
		}

		// ヘルプ依頼送信中はリターンする
		if (this._resultConnecter != null && this._resultConnecter.IsConnecting)
		{
			return;
		}

		// The earlier connector is dropped even for a non-raid battle, where it stays null
		// afterwards so that waitRaidHelpResult does not block.
		this._resultConnecter = null;

		if (BattleDataManager.is_raid_boss)
		{
			_resultConnecter = new GameQuestResultConnector();
			// On time-up only the connector is created here; CloseTimeUpDialog sends the request
			// once the dialog closes.
			if (! timeUp)
			{
				RequestRaidHelp();
			}
		}
	}

	private bool checkRequestRaidBossHelp()
	{
		// Uses the same exclusions as requestQuestResult: debug, a non-story tutorial and vs play.
		if (BattleDataManager.IsDebug) { return false; }
		if (Tutorial.TutorialManager.IsTutorial && !Tutorial.TutorialManager.IsStoryBattle) { return false; }
		if (BattleDataManager.IsVsPlay) { return false; }
		return true;
	}

	private void RequestRaidHelp()
	{
		// Success zeroes RaidDamage, the value requestQuestResult also reports. On failure, the
		// two listed codes lead to a forced lose without continue, and any other failure returns
		// to the title.
		this._resultConnecter.RequestRaidHelp(BattleDataManager.raid_boss_id, this._enemyManager.RaidDamage,
		() =>
		{
			//成功すると
			this._enemyManager.RaidDamage = 0;
		},
		() =>
		{
			//失敗しても
			if (this._resultConnecter.Response != null)
			{
				switch(this._resultConnecter.Response.res)
				{
				case 11906:
				case 11903:	// チャレンジ回数上限に達している又はレイド期間が終了しているエラー
					{
						this.RaidHelpErrorForceResultLose();
						return;
					}
				}
			}

			NextScene(ReturnMenuMain.ReturnSceneType.Title);
		});
	}

	bool waitRaidHelpResult()
	{
		// Same waiting rules as waitQuestResult: only a connector that finished successfully stops
		// the wait.
		if (this._resultConnecter == null)
		{
			return false;
		}

		if (this._resultConnecter.IsConnecting)
		{
			return true;
		}
		else
		{
			if (! this._resultConnecter.IsSuccess)
			{
				return true;
			}
		}
		return false;
	}
    #endregion

	private void NotifyBattleModeChange()
	{
		// The speed sent is worked out from _gameSpeed through BattleSpeed, so a temporary
		// ChangeBattleSpeed value is reported as it currently stands.
		if (OnBattleModeChange != null)
		{
			OnBattleModeChange(_battleAutoPlay, BattleSpeed, _battleFullAutoPlay);
            this._interfaceManager.UpdatePanel();
        }
	}

	private void NotifyPauseModeChange()
	{
		if (OnGamePauseModeChange != null)
		{
			OnGamePauseModeChange(IsGamePause);
		}
	}

    private void ApplyBattleContext()
    {
        // チュートリアル中は外部から渡されるオート状態を無視するように実装(TutorialController側から強制的にもオフを指示)
		if (!Tutorial.TutorialManager.IsTutorial)
        {
            // Run at init and after each continue. It replaces both auto flags and the speed with
            // the stored choices and then notifies listeners.
            this._battleAutoPlay = Battle.BattleContext.IsAutoPlay;
            this._battleFullAutoPlay = Battle.BattleContext.IsFullAutoPlay;
            this.SetBattleSpeed(Battle.BattleContext.BattleSpeed);
            this.NotifyBattleModeChange();
        }
    }
}

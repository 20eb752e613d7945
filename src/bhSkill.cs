/*
 * Runs one character's skill as a behavior state, from entry to teardown. CheckEntry counts down
 * the enemy auto-skill timer. It also blocks entry while any living ship is running an action and
 * waits for a pending skill request, after which StartSkill resets all per-use state. Motion
 * callbacks do not act at once: they queue typed events keyed by the skill's accumulated time, and
 * each Execute drains one batch through ExecSkill before charge handling and the per-id routine
 * run. Attack routines fire only while _bAttackReq is set, and each clears it through
 * SkillExecuted. Execute calls endExec when the motion stops or an end is requested, possibly
 * after a final cut-in; finishTask and Terminate then undo effects, markers, hit stops and
 * backgrounds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using lormeLor;
using Battle;
using Battle.Effect;
using Stage;

/// <summary>
/// スキル状態
/// </summary>
public class bhSkill : baseBehavior
{
	#region フィールド

	private const int FINAL_MOVIEW_NUMBER = -1;

	/// <summary>
	/// The _target list.
	/// </summary>
	protected List<int> _targetList = new List<int>();

	/// <summary>
	/// The _b attack req.
	/// </summary>
	protected bool _bAttackReq;
	/// <summary>
	/// The _b end req.
	/// </summary>
	protected bool _bEndReq;
	/// <summary>
	/// The _b skill cancel.
	/// </summary>
    public bool _isSkillCancel = true;
	/// <summary>
	/// The _value counter.
	/// </summary>
	protected float _valueCounter;
	/// <summary>
	/// The _start H.
	/// </summary>
	protected int _startHP;
	/// <summary>
	/// The _init flag.
	/// </summary>
	protected bool _initFlag;
	/// <summary>
	/// The _is count pouse.
	/// </summary>
	protected bool _isCountPouse;
	/// <summary>
	/// The _skill position.
	/// </summary>
	public Vector3 _skillStartPos = new Vector3();
	/// <summary>
	/// The _random vec list.
	/// </summary>
	protected List<Vector3> _randomVecList = new List<Vector3>();
	/// <summary>
	/// The _play skill attack effect list.
	/// </summary>
	protected List<GameObject> _playSkillAttackEffectList = new List<GameObject>();
	/// <summary>
	/// The _skill time.
	/// </summary>
	protected float _skillTime;
	/// <summary>
	/// The _charge objects.
	/// </summary>
	protected List<GameObject> _chargeObjects = new List<GameObject>();
	/// <summary>
	/// The _is charge end.
	/// </summary>
	protected bool _isChargeEnd;
	/// <summary>
	/// The _is ranbu end.
	/// </summary>
	protected bool _isRanbuBulletEnd;
	/// <summary>
	/// The _ranbu bullet hit chara.
	/// </summary>
	public CharaBehavior _ranbuBulletHitChara { get; private set; }
	/// <summary>
	/// The _waiting timer.
	/// </summary>
	public float _waitTimer { get; set; }

	//ポーズ遅延用
	/// <summary>
	/// The _last pause time.
	/// </summary>
	protected float _lastPauseTime;

    /// <summary>
    /// Seconds left before ExecSkill queues an effect event on its own; -1 means the fallback is
    /// off. It is set from the attack effect's MaxLength plus one second for skills 11, 2 and 4,
    /// and only counts down while no effect event has run yet.
    /// </summary>
    float _effectLength = -1;

	/// <summary>
	/// Set once CallExecEffectEvent runs, which stops the _effectLength fallback from queuing a
	/// second effect event in the same use.
	/// </summary>
	protected bool _callEffctEventExec;
	/// <summary>
	/// Bullet spawned by ExecShootRanbu, kept so that a staying bullet can be force-destroyed once
	/// the hit resolves or misses.
	/// </summary>
	protected ObjectInstance<BulletRanbuBehavior> _bulletRanbuData;

	/// <summary>
	/// For skill 9, _randomAtkReqCounter counts effect events not yet turned into hits,
	/// _randomAtkCounter counts hits done and _randomEffCounter counts attack effects spawned;
	/// ExecAttackRandom caps the last two at skill.attackCount.
	/// </summary>
	protected int _randomAtkReqCounter;
	protected int _randomAtkCounter;
	protected int _randomEffCounter;
	/// <summary>
	/// _randomWaitTimer spaces the repeated random effects 0.1 s apart, and _rondomEffectIndex
	/// remembers which effect index to repeat.
	/// </summary>
	protected float _randomWaitTimer;
	protected int _rondomEffectIndex;
	

	/// <summary>
	/// One tag per deferred motion callback. EventUpdate switches on it to pick the matching Call
	/// method, and the int stored beside it in callEventList carries the callback's argument, or -1
	/// when there is none.
	/// </summary>
	protected enum MotionEventType
	{
		/// <summary>
		/// The exec skill_ normal_ effect.
		/// </summary>
		ExecSkillNormalEffect,
		/// <summary>
		/// The exec skill_ start_ event.
		/// </summary>
		ExecSkillStartEvent,
		/// <summary>
		/// The exec skill_ attack_ event.
		/// </summary>
		ExecSkillAttackEvent,
		/// <summary>
		/// The exec skill_ end_ event.
		/// </summary>
		ExecSkillEndEvent,
		/// <summary>
		/// The exec skill_ event.
		/// </summary>
		ExecSkillEvent,
		/// <summary>
		/// The exec effect_ event.
		/// </summary>
		ExecEffectEvent,
		/// <summary>
		/// The exec skill_ damage_ event.
		/// </summary>
		ExecSkillDamageEvent,
		/// <summary>
		/// The exec action_ event.
		/// </summary>
		ExecActionEvent,
		/// <summary>
		/// The on animation_ pause.
		/// </summary>
		OnAnimationPause,
		/// <summary>
		/// The on change motion_ speed.
		/// </summary>
		OnChangeMotionSpeed,
		/// <summary>
		/// The on change sp bg.
		/// </summary>
		OnChangeSpBg,
		/// <summary>
		/// The on change back bg.
		/// </summary>
		OnChangeBackBg,
		/// <summary>
		/// The on change back bg only.
		/// </summary>
		OnChangeBackBgOnly,
		/// <summary>
		/// The on change sp rot.
		/// </summary>
		OnChangeSpRot,
	}

	/// <summary>
	/// The call event list.
	/// </summary>
	protected Dictionary<float, List<Tuple<MotionEventType, int>>> callEventList = new Dictionary<float, List<Tuple<MotionEventType, int>>>();

	/// <summary>
	/// The skill delta time.
	/// </summary>
	protected float skillDeltaTime = 0;
	
	/// <summary>
	/// The is exec warning.
	/// </summary>
	protected bool _isExecWarning = false;

	/// <summary>
	/// The _enemy list.
	/// </summary>
	protected List<lormeLor.Pair<CharaBehavior, float>> _enemyList = new List<lormeLor.Pair<CharaBehavior, float>>();

	/// <summary>
	/// Helpers created once per behavior. _ranbu serves skill ids 8 and 16, and _nage serves ids 12
	/// and 13. StartSkill re-initializes the matching one with the hit rate current at skill start.
	/// </summary>
	protected bhSkillRanbu _ranbu;
	protected bhSkillNage _nage;

	protected int aliveTargetStart;

	/// <summary>
	/// finalMovie marks that the final cut-in was started for this use, so it is not started twice.
	/// finalMovieEnd turns true when the cut-in calls EndMovie or when it is skipped, and only then
	/// does Execute move on to endExec.
	/// </summary>
	protected bool finalMovie = false;
	protected bool finalMovieEnd = false;

	#endregion

	#region 初期化

	/// <summary>
	/// Initializes a new instance of the <see cref="bhSkill"/> class.
	/// </summary>
	/// <param name="chr">Chr.</param>
	public bhSkill(CharaBehavior chr)
		:
		base(chr)
	{
		mode = eBehaviorMode.Skill;
		// The first enemy auto skill waits firstAutoSkill; later cycles reload from autoSkill in
		// CheckEntry.
		_skillTime = _chara._battleParamInfo.firstAutoSkill;
		_ranbu = new bhSkillRanbu(chr);
		_nage = new bhSkillNage(chr);

		aliveTargetStart = 0;
		finalMovie = false;
		finalMovieEnd = false;
		// Clears the final-movie, skip and overkill flags on the shared attack info so a new
		// behavior does not inherit them.
		_chara._attackInfo.IsFinalMovieSkill = false;
		_chara._attackInfo.IsSkillMoviewSkip = false;
		_chara._attackInfo.SetOverKilledAttack( false );

		// No one-shot effect hook is pending until SetSkillEffectDelegate installs one.
		skillEffectDelegate = null;

    }


	#region エントリー
	/// <summary>
	/// CheckEntry
	/// </summary>
	/// <returns>check entry</returns>
	public override bool CheckEntry()
	{
		// A dead character never enters the skill state.
		if (!this._chara.IsAlive())
		{
			return false;
		}

		bool enable = true;
		// Any living ship that is running an action blocks skill entry for this character. The
		// lambda parameter shares the field's name and stands for each searched character, not the
		// caster.
		var searchResult = CharaManager.Search(TagChara.All, TagMove.Ship, TagStatus.All);
		searchResult.ReadonlyForEach(_chara => {
			if(!_chara.IsAlive())
			{
				return;
			}
			if(_chara.IsAnyActionExec())
			{
				enable = false;
				return;
			}
			return;
		});

		if(enable == false)
		{
			return false;
		}
        // The enemy auto-skill countdown applies only to enemies with a positive autoSkill
        // interval. Stun or a running skill-ban time stops entry before the timer moves at all.
        var battleParam = this._chara._battleParamInfo;
        if (this._chara._charaParamInfo.IsEnemyChara && battleParam.autoSkill > 0f)
        {
            if (this._chara._animInfo.state == eCharaState.Stun)
            {
                return false;
            }

            if (this._chara._battleParamInfo.charaStat._skillBanTime > 0f)
            {
                return false;
            }

            // The timer only runs while the character is not stopped, so a stop does not eat into
            // the interval.
            if (this._chara._animInfo.isStopping == false)
            {
                _skillTime -= BattleManagerCommon.GetDeltaTime(true, null);
            }

            // The warning marker turns on once, when the remaining time first drops below
            // skillNortice. StartSkill clears _isExecWarning for the next cycle.
            if(!_isExecWarning && _skillTime < this._chara._battleParamInfo.skillNortice)
			{
				_isExecWarning = true;
				this._chara._marker.RangeStage = CharaMarker.DispRangeState.Warning;
			}

            // The countdown number is shown only for skills without a charge time; charge skills
            // show their own countdown in IsChargeEndCheck.
            if (_isExecWarning && this._chara._battleParamInfo.skill.chargeTime <= 0f)
            {
                this._chara._statusGauge.UpdateSkillNoticeNormal(true, Mathf.CeilToInt(_skillTime));
            }
            else
            {
                this._chara._statusGauge.UpdateSkillNoticeNormal(false, 0);
            }

            // On expiry the timer reloads and a skill request is raised, which the shared check
            // below consumes in the same call. Example: autoSkill 10, timer at 0.02 and a delta of
            // 0.03 gives -0.01, so the timer becomes 10 and skillRequest becomes true this frame.
            if (_skillTime <= 0)
            {
                _skillTime = battleParam.autoSkill;
                this._chara._charaParamInfo.skillRequest = true;
            }
        }

        // Player skills reach this point only through a skillRequest set elsewhere; without one
        // nothing starts.
        if (this._chara._charaParamInfo.skillRequest == false)
        {
            return false;
        }

        // For a non-ship whose skill allows battle actions, the battleship attack button and icon
        // are turned off while the skill runs, and endExec turns them back on.
        if (this._chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
        {
            if (this._chara._battleParamInfo.IsBattleActionEnableSkill())
            {
                if (PlayerManager.Get() != null)
                {
                    PlayerManager.Get().BattleShipAttackBtnEnable(false, false);
                    PlayerManager.Get().SetActiveBattleShipIcon(false);
                }
            }
        }

        // The request is consumed before StartSkill, so one request cannot start a second skill.
        this._chara._charaParamInfo.skillRequest = false;
        
		StartSkill();
        return true;
    }


    protected virtual void StartSkill()
    {
        // Mission skill counters by job are bumped only for player characters that are not
        // battleship attackers. Job types outside these five are not counted.
        if (_chara._charaParamInfo.IsPlayerChara && !_chara._charaParamInfo.isBattleShipAttacker)
        {
            switch (_chara._battleParamInfo.jobType)
            {
                case JOB_TYPE.FIGHTER:
                    MissionDataManager.Inst.SkillCountAttacker++;
                    break;
                case JOB_TYPE.SHOOTER:
                    MissionDataManager.Inst.SkillCountShooter++;
                    break;
                case JOB_TYPE.TANK:
                    MissionDataManager.Inst.SkillCountDefender++;
                    break;
                case JOB_TYPE.BRAVE:
                    MissionDataManager.Inst.SkillCountBrvs++;
                    break;
                case JOB_TYPE.CANNON:
                    MissionDataManager.Inst.SkillCountCnns++;
                    break;
            }
        }

        // Event timing restarts at zero, and any events still queued from an earlier use are
        // dropped before new motion callbacks arrive.
        skillDeltaTime = 0;
        callEventList.Clear();

        // Combi skills play in the Combi state and all others in Skill. On cancel, finishTask
        // checks both states before stopping the animation.
        if (_chara._battleParamInfo.IsStartCombiSkill)
        {
            _chara._animInfo.SetState(eCharaState.Combi);
        }
        else
        {
            _chara._animInfo.SetState(eCharaState.Skill);
        }
        _bAttackReq = false;
        _bEndReq = false;
        _valueCounter = 0;
        // _startHP is the baseline for the charge-cancel damage check in IsChargeEndCheck.
        _startHP = _chara._battleParamInfo.hp;
        _initFlag = false;
        _targetList.Clear();
        _chargeObjects.Clear();
        _isCountPouse = false;
        _isChargeEnd = false;
        _chara._charaParamInfo.isCutinEventCalled = false;
        _randomEffCounter = 0;
        // Starting at 0.1 means the first repeated random effect comes 0.1 s after the first one.
        _randomWaitTimer = 0.1f;
        _randomVecList.Clear();
        _rondomEffectIndex = 0;
        _randomAtkReqCounter = 0;
        _randomAtkCounter = 0;
        _isRanbuBulletEnd = false;
        _ranbuBulletHitChara = null;
        // -1 means endExec does not wait. CallOnChangeSpBgt raises it to 1.
        _waitTimer = -1f;
        _isExecWarning = false;
        _enemyList.Clear();
        _effectLength = -1;
        _callEffctEventExec = false;
        // _isSkillCancel starts true, and only endExec clears it on a finish without an end
        // request. Every other exit therefore counts as cancelled for IsSkillSuccess and
        // finishTask.
        _isSkillCancel = true;
        _skillStartPos = _chara.transform.position;
        _playSkillAttackEffectList.Clear();
        _bulletRanbuData = null;
        _lastPauseTime = 0.0f;

        aliveTargetStart = 0;
        finalMovie = false;
        finalMovieEnd = false;
        _chara._attackInfo.IsFinalMovieSkill = false;
        _chara._attackInfo.IsSkillMoviewSkip = false;
        _chara._attackInfo.SetOverKilledAttack(false);

		// スキルの種類によって変わってくるのでTrueにしてから上書き
		if(_chara._battleParamInfo.skill.id != 18)
		{
			// Skill id 18 leaves the battleship-action flag as it was. Terminate clears the flag
			// for every skill.
			_chara._battleParamInfo.IsRunSkillBattleShipAction = true;
		}

        // For player characters the status gauge stays visible only for healing skills; finishTask
        // shows it again.
        if (_chara._charaParamInfo.IsPlayerChara && _chara._statusGauge != null)
        {
            _chara._statusGauge.SetActive(_chara._battleParamInfo.skill.IsHeal());
        }

        _chara._charaMotionEvent.SkillStartEventReset();

        // スキルの向きを決める
        eDirectionType directType = GetSkillDirectionType(_chara);
        // Facing is fixed once here for the whole use. Later per-skill code reads IsDirectionLeft
        // to sign its offsets.
        _chara._moveInfo.directionType = directType;
        _chara._charaMat.InitDirection(directType);
        // The helpers get the hit rate taken at skill start, while the other skills call
        // CalcSkillHitRate again at each hit.
        if (_chara._battleParamInfo.skill.id == 8 || _chara._battleParamInfo.skill.id == 16)
        {
            _ranbu.Init(CalcSkillHitRate());
        }
        else if (_chara._battleParamInfo.skill.id == 12 || _chara._battleParamInfo.skill.id == 13)
        {
            _nage.Init(CalcSkillHitRate());
        }
        if (DragMarker.Instance != null)
        {
            DragMarker.Instance.ResetAll();
        }
        // From here on, the attack radius takes the skill attack radius.
        _chara._battleParamInfo.attackRadius = _chara._battleParamInfo.skillAttackRadius;


        if (_chara._marker != null)
        {
            // The ground is dimmed to fixed grey tones while the skill shows. endExec resets the
            // background colour when no cut-in event was called.
            Color col1 = new Color(0.1f, 0.1f, 0.1f, 1.0f);
            Color col2 = new Color(0.4f, 0.4f, 0.4f, 1.0f);

            GroundManager.Get().SetColorMode(GroundManager.eBgColorMode.SkillDisp, col1, col2, 0, _chara);
            _chara._marker.RangeStage = CharaMarker.DispRangeState.SkillOn;
        }

        // Skill-use abilities are applied and the per-use kill count is zeroed. Execute reads
        // SkillKilledNum to decide on the final cut-in.
        _chara._battleParamInfo.abilityData.ExecParamAddAbility((ABILITY_TYPE.BARRIER_2_DAMAGE));
        _chara._battleParamInfo.abilityData.ExecParamUpAbility((ABILITY_TYPE.SKILL_ATCBRV_DEFDR_CRIATC_UP));
        _chara._attackInfo.SkillKilledNum = 0;
    }

    /// <summary>
    /// 攻撃を行う
    /// </summary>
    protected void SkillExecuted()
    {
        // Every attack routine calls this after it fires. It counts the use and clears
        // _bAttackReq, so the routine will not fire again until a new event sets the flag.
        if (_chara._attackInfo != null)
        {
            _chara._attackInfo.SkillUseNum++;
        }
        _bAttackReq = false;
    }
    #endregion

    #region 進行

    /// <summary>
    /// 進行
    /// Behaviorが走った時のイベント
    /// </summary>
    /// <returns></returns>
    public override bool Execute()
    {
		// Returning false keeps the behavior running. While the character is stopped nothing
		// advances, not even skillDeltaTime.
		if(_chara._animInfo.isStopping)
		{
			return false;
		}

        // A dead character ends the behavior at once, and endExec is skipped.
        if (!_chara.IsAlive())
        {
            return true;
        }

        // skillDeltaTime is the key under which motion callbacks are queued, so callbacks that
        // arrive before the next increment share one bucket.
        skillDeltaTime += BattleManagerCommon.GetDeltaTime(false, null);
		// Sampled before ExecSkill runs, so this frame's end decision uses the animation state
		// from before any queued events fire.
		bool motionEnd = (_chara._animInfo.IsAnimPlaying == false);

        ExecSkill();

		if(motionEnd || _bEndReq)
		{
			if(motionEnd)
			{
				// Final cut-in rule: for a combi skill only the leader checks, and it needs at
				// least one combi member with a kill; otherwise the character's own SkillKilledNum
				// must be positive. Either way IsFinalMovieSkill must be set and no final movie
				// may have started yet.
				bool finalMotion = false;
				if(_chara._battleParamInfo.IsStartCombiSkill)
				{
					if(_chara._battleParamInfo.IsCombiSkillLeader)
					{
						bool combiSkillUsed = false;
						foreach (var chara in CharaManager.CombiSkillCharaList)
						{
							if (chara._attackInfo.SkillKilledNum > 0)
							{
								combiSkillUsed = true;
								break;
							}
						}
						if (!finalMovie && combiSkillUsed && _chara._attackInfo.IsFinalMovieSkill)
						{
							finalMotion = true;
						}
					}
				}
				else
				{
					if (!finalMovie && _chara._attackInfo.SkillKilledNum > 0 && _chara._attackInfo.IsFinalMovieSkill)
					{
						finalMotion = true;
					}
				}

				// The cut-in, or its skip, is started once, and Execute returns false. On later
				// frames finalMovie is true, so the branch below waits until EndMovie sets
				// finalMovieEnd, or moves on at once when the movie was skipped.
				if (finalMotion)
				{
					finalMovieEnd = false;
					finalMovie = true;
					if (!_chara._attackInfo.IsSkillMoviewSkip)
					{
						InterfaceManager.Get().FinalExecSkillCutInEvent(_chara, EndMovie, 99);
					}
					else
					{
						finalMovieEnd = true;
					}
					return false;
				}
				else if (finalMovie)
				{
					if (finalMovieEnd)
					{
						return endExec (motionEnd);
					}
					else
					{
						return false;
					}

				}

			}
			// This is reached when an end is requested or when the motion ended without a final
			// movie.
			return endExec (motionEnd);
		}

		// Motion still playing and no end requested, so the skill goes on.
		return false;
    }

	/// <summary>
	/// Completion callback passed to FinalExecSkillCutInEvent; it lets Execute continue to endExec.
	/// </summary>
	void EndMovie()
	{
		finalMovieEnd = true;
	}

	/// <summary>
	/// The end exec.
	/// </summary>
	/// <returns>
	/// The exec.
	/// </returns>
	/// <param name='motionEnd'>
	/// Motion end.
	/// </param>
	bool endExec(bool motionEnd)
	{
		// When the motion ends naturally, a living skill-18 user fires one last attack through
		// ExecAttackBombArea. An end request or zero HP skips it. That call sets HP to 0, so the
		// frames that return again during the wait below skip it.
		if (motionEnd && !_bEndReq && _chara._battleParamInfo.hp > 0)
		{
			if (_chara._battleParamInfo.skill.id == 18)
			{
				_bAttackReq = true;
				ExecAttackBombArea();
			}
		}

		// A positive _waitTimer delays teardown in real time, not battle time, and Execute keeps
		// calling back in until it runs out. Example: after CallOnChangeSpBgt sets 1, about one
		// real second of frames return false.
		if (_waitTimer > 0.0f)
		{
			_waitTimer -= RealTime.deltaTime;
			return false;
		}

		// When no cut-in event was called, the characters are moved and the ground colour is reset
		// here.
		if (_chara._charaParamInfo.isCutinEventCalled == false)
		{
			InterfaceManager.Get().MoveCharacters(_chara);
			GroundManager.Get().ResetBGColor(false);
		}
		else
		{
			BattleParam battleParam = _chara._battleParamInfo;
			bool isPlayFinalMovie = CutinManager.checkPlayOmegaskillMovie(battleParam, true);
		}
		// The range marker is switched off on the normal exit as well as in finishTask.
		if (_chara._marker != null)
		{
			_chara._marker.RangeStage = CharaMarker.DispRangeState.SkillOff;
		}
		// Status-up is applied at the end for skills with an active time whose id Constants does
		// not treat as a status-up id.
		if (Constants.IsStatusUpID(_chara._battleParamInfo.skill.id) == false && _chara._battleParamInfo.skill.activeTime > 0.0f)
		{
			ExecStatusUp(null);
		}

        if (_chara._battleParamInfo.skill.id == 14)
        {
            _chara._meshInfo.SetActiveSkillMeshNames();
        }

        if (_chara._statusGauge != null)
        {
            _chara._statusGauge.UpdateSkillNoticeNormal(false, 0);
        }
        if (_chara._battleShipData != null)
        {
            _chara._battleShipData.Clear();
        }

        // Turns the battleship button and icon back on after CheckEntry turned them off.
        if (_chara._battleParamInfo.IsBattleActionEnableSkill())
        {
            PlayerManager.Get().BattleShipAttackBtnEnable(true, true);
            PlayerManager.Get().SetActiveBattleShipIcon(true);
        }

		// Releases hit-stopped targets, lifts the skill pause and restores the drag marker, effect
		// playback and speed before leaving.
		ExecEndHitStop();
		BattleManager.Get().SetSkillPause(false, this._chara);
		InterfaceManager.Get()._dragMarker.enabled = true;

        EffectParamManager.PlayEffects();
        InterfaceManager.Get().RestoreSpeed();
        // Only a finish without an end request marks the skill as not cancelled. Exits through
        // _bEndReq, such as a charge cancel or a missed ranbu, stay cancelled.
        if(_bEndReq == false)
        {
            _isSkillCancel = false;
        }

        // Combi skill completion is reported on this exit path.
        if(_charaBattleParam.IsStartCombiSkill)
        {
            _charaBattleParam.FinishCombiSkill();
        }

        return true;
	}
	#endregion

	/// <summary>
	/// Finish.
	/// </summary>
	/// <returns>
	/// finish task.
	/// </returns>
	public override void finishTask ()
	{
		// Runs on every exit from the skill state, normal or not, so each step below re-checks the
		// character and its motion event.
		base.finishTask();
		
		if(_chara == null)
		{
			return;
		}

		if(_chara._charaMotionEvent == null)
		{
			return;
		}

		// While a special stage change is active, only the owning character switches it back, and
		// its finish-event reset waits for ChangeBack's callback. Any other character returns here
		// and skips all the cleanup below.
		if(Stage.SpStageManager.IsChanging)
		{
			if(SpStageManager.Instance.Chara != _chara)
			{
				return;
			}

			Stage.SpStageManager.ChangeBack(() => {
				if(_chara == null)
				{
					return;
				}
				if(_chara._charaMotionEvent == null)
				{
					return;
				}
				_chara._charaMotionEvent.SkillFinishEventReset();
			});
		}
		else
		{
			if(_chara == null)
			{
				return;
			}
			if(_chara._charaMotionEvent == null)
			{
				return;
			}
			_chara._charaMotionEvent.SkillFinishEventReset();
		}

		// Leftover charge effects are destroyed, for example when the skill was interrupted
		// mid-charge.
		RemoveChargeObjects();

		// The range marker is switched off only if it is still in SkillOn, so Warning and other
		// states are left alone.
		if(_chara._marker != null)
		{
			if(_chara._marker.RangeStage == CharaMarker.DispRangeState.SkillOn)
			{
			_chara._marker.RangeStage = CharaMarker.DispRangeState.SkillOff;
		}
		}
        // Skills 2 and 4 release their hit-stopped targets, and 8 and 16 let the ranbu helper
        // release its own.
        if (_chara._battleParamInfo.skill.id == 2 || _chara._battleParamInfo.skill.id == 4)
        {
            ExecEndHitStop();
        }
        else if (_chara._battleParamInfo.skill.id == 8 || _chara._battleParamInfo.skill.id == 16)
        {
            _ranbu.EndHitStop();
        }
        _chara._charaMat.ResetModelColor();
		if (_chara._statusGauge != null)
		{
			_chara._statusGauge.SetActive (true);
		}

        // For a cancelled skill, the animation is stopped if it is still in Skill or Combi. Skill
        // and attack effects are released unless the character's status reports an active skill
        // status-up.
        if (_isSkillCancel)
        {
            if (_chara._animInfo.state == eCharaState.Skill || _chara._animInfo.state == eCharaState.Combi)
            {
                _chara._animInfo.anim.Stop();
            }
            if (_chara._charaStatus != null && _chara._charaStatus.IsExecSkillStatusUp() == false)
            {
                _chara._skillEffectInfo.StopSkillEffectAll();
                foreach (var fx in _playSkillAttackEffectList.ToArray())
                {
					EffectManager.Release(fx);
                }
                _playSkillAttackEffectList.Clear();
            }
        }
    }
	/// <summary>
	/// The event update.
	/// </summary>
	void EventUpdate()
	{
		// Processes one time bucket per call: the one the dictionary enumerates first. Its events
		// run in the order they were queued, then the bucket is removed, and any other buckets
		// wait for later frames. Example: events queued under 0.50 and 0.53 take two Execute calls
		// to run.
		if(callEventList.Count <= 0)
		{
			return;
		}
		var eventTimeKey = callEventList.First().Key;
		var eventTypeList = callEventList.First().Value;

		for(int idx=0; idx<eventTypeList.Count; ++idx)
		{
			switch(eventTypeList[ idx ].Item1)
			{
			case MotionEventType.ExecSkillNormalEffect:
				CallExecSkillNormalEffect(eventTypeList[ idx ].Item2);
				break;
			case MotionEventType.ExecSkillStartEvent:
				CallExecSkillStartEvent(eventTypeList[ idx ].Item2);
				break;
			case MotionEventType.ExecSkillAttackEvent:
				CallExecSkillAttackEvent(eventTypeList[ idx ].Item2);
				break;
			case MotionEventType.ExecSkillEndEvent:
				CallExecSkillEndEvent(eventTypeList[ idx ].Item2);
				break;
			case MotionEventType.ExecSkillEvent:
				CallExecSkillEvent();
				break;
			case MotionEventType.ExecEffectEvent:
				CallExecEffectEvent();
				break;
			case MotionEventType.ExecSkillDamageEvent:
				CallExecSkillDamageEvent((SKILL_DAMAGE_TYPE)eventTypeList[ idx ].Item2);
				break;
			case MotionEventType.ExecActionEvent:
				CallExecActionEvent();
				break;
			case MotionEventType.OnAnimationPause:
				CallOnAnimationPause();
				break;
			case MotionEventType.OnChangeMotionSpeed:
				CallOnChangeMotionSpeed(eventTypeList[ idx ].Item2);
				break;
			case MotionEventType.OnChangeSpBg:
				CallOnChangeSpBgt(eventTypeList[ idx ].Item2);
				break;
			case MotionEventType.OnChangeBackBg:
				CallOnChangeBackBg();
				break;
			case MotionEventType.OnChangeBackBgOnly:
				CallOnChangeBackBgOnly();
				break;
			case MotionEventType.OnChangeSpRot:
				CallExecChangeBgRot(eventTypeList[ idx ].Item2);
				break;
			}
		}
		callEventList.Remove(eventTimeKey);
	}

	/// <summary>
	/// Adds the event list.
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="index">Index.</param>
	protected void AddEventList(MotionEventType type, int index)
	{
		// Groups callbacks by the exact current skillDeltaTime float, so several callbacks in one
		// frame land in one list and keep their order. The first callback of a frame creates the
		// key.
		Tuple <MotionEventType, int> tup = new Tuple<MotionEventType, int> (type, index);
		if(callEventList.ContainsKey(skillDeltaTime))
		{
			callEventList[ skillDeltaTime ].Add(tup);
		}
		else
		{
			List<Tuple<MotionEventType, int>> tupList = new List<Tuple<MotionEventType, int>>();
			tupList.Add (tup);
			callEventList.Add(skillDeltaTime, tupList);
		}
	}

	/// <summary>
	/// Exec the skill normal effect.
	/// </summary>
	/// <param name="effectIndex">Effect index.</param>
	public override void ExecSkillNormalEffect(int effectIndex)
	{
		// Each public motion callback override below only queues. The matching Call method does
		// the work when EventUpdate drains the queue on the next ExecSkill.
		AddEventList(MotionEventType.ExecSkillNormalEffect, effectIndex);
	}

	void CallExecSkillNormalEffect(int effectIndex) 
	{
		_chara._skillEffectInfo.InstantiateSkillEffect(effectIndex, false);
	}

	/// <summary>
	/// Exec the skill start.
	/// </summary>
	/// <param name="effectIndex">Effect index.</param>
	public override void ExecSkillStartEvent(int effectIndex)
	{
		AddEventList(MotionEventType.ExecSkillStartEvent, effectIndex);
	}

	void CallExecSkillStartEvent(int effectIndex)
	{
		GameObject obj;
        // Effects spawned by the start event count as charge effects when the skill has a charge
        // time, and are kept so RemoveChargeObjects can destroy them when charging ends or is
        // cancelled.
        bool isCharge = _chara._battleParamInfo.skill.chargeTime > 0 ? true : false;

        obj = _chara._skillEffectInfo.InstantiateSkillEffect(effectIndex, isCharge);
        if (obj != null && isCharge == true)
        {
            _chargeObjects.Add(obj);
        }
    }

	/// <summary>
	/// Exec the skill attack.
	/// </summary>
	/// <param name="effectIndex">Effect index.</param>
	public override void ExecSkillAttackEvent(int effectIndex)
	{
		AddEventList(MotionEventType.ExecSkillAttackEvent, effectIndex);
	}

	void CallExecSkillAttackEvent(int effectIndex)
	{
        // A missing effect list or an index out of range skips the attack effect without any
        // error.
        if (CanUseSkillEffect(effectIndex) == false)
        {
            return;
        }
		EffectData data = _chara._skillEffect.effects[ effectIndex ];
		Vector3 pos = data.locator.position;

		// Skill 2 moves the effect along the facing by the ground skill length.
		if(_chara._battleParamInfo.skill.id == 2)
		{
			float dir = (_chara.IsDirectionLeft) ? -1 : 1;
			pos = new Vector3(pos.x + dir * _chara._battleParamInfo.GetGroundSkillLength(), pos.y, pos.z);
		}
		else if(_chara._battleParamInfo.skill.id == 9)
		{
			// Skill 9 picks a random ground cell. It starts from the ground under the character,
			// offsets by atkLength along the facing, jitters by just under half the box size each
			// way and snaps to a cell through integer casts. The position is then stored for
			// ExecAttackRandom to hit.
			float dir = (_chara.IsDirectionLeft) ? -1 : 1;
			pos = GroundManager.GetGroundPos(_chara.transform.position);
			pos.x += dir * _chara._battleParamInfo.skill.atkLength;
			pos.x += UnityEngine.Random.Range(-_chara._battleParamInfo.skill.boxWidth * 0.49f, _chara._battleParamInfo.skill.boxWidth * 0.49f);
			pos.z += UnityEngine.Random.Range(-_chara._battleParamInfo.skill.boxHeight * 0.49f, _chara._battleParamInfo.skill.boxHeight * 0.49f);
			// Casting to int truncates toward zero, so negative x is lowered by one first: -0.3
			// becomes -1.3 and casts to -1 instead of 0.
			if(pos.x < 0)
			{
                pos.x -= 1;
			}

			pos = GroundManager.GetPos((int)pos.x, (int)pos.z, false);
			_randomVecList.Add(pos);
			_rondomEffectIndex = effectIndex;
			// The first stored position sets _randomEffCounter to 1, which starts the repeat timer
			// in ExecAttackRandom.
			if(_randomEffCounter == 0)
			{
				++_randomEffCounter;
			}
		}
		else if(_chara._battleParamInfo.skill.id == 11)
		{
			// Skill 11 with no recorded bullet hit ends the skill through
			// ShootRanbuBulletEnd(null), which requests the end, and clears the teardown delay.
			// Otherwise the effect plays at the hit character's position.
			if(_ranbuBulletHitChara == null)
			{
				ShootRanbuBulletEnd();
				_waitTimer = 0f;
                if (_bulletRanbuData != null && _bulletRanbuData.Behavior.IsStayBullet())
                {
                    _bulletRanbuData.Behavior.ForceDestroy(-1);
                }
                return;
			}
			pos = _ranbuBulletHitChara._transform.localPosition;
		} 
        else if (_chara._battleParamInfo.skill.id == 12)
        {
            // Skill 12 plays the effect at the throw helper's target, and skips it when there is
            // no target or the target is inactive.
            if (_nage == null)
            {
                return;
            }
            CharaBehavior effecttarget = _nage.GetEffectTarget();
            if (effecttarget == null)
            {
                return;
            }
            if (!effecttarget._charaParamInfo.isActive)
            {
                return;
            }
            pos = effecttarget._transform.localPosition;
            
        }
		// Skill 4 with effect 1 overrides any earlier position: x is the character's x plus the
		// facing times the ground skill length, and y and z come from the locator.
		if(_chara._battleParamInfo.skill.id == 4 && _chara._battleParamInfo.skill.effect == 1)
		{
			float dir = (_chara.IsDirectionLeft) ? -1 : 1;
			pos = new Vector3(_chara._transform.localPosition.x + dir * _chara._battleParamInfo.GetGroundSkillLength(), data.locator.position.y, data.locator.position.z);
		}

		// A delegate set through SetSkillEffectDelegate gets one chance to adjust the spawned
		// effect and is then cleared.
		GameObject effect = EffectParamManager.InstantiateAndExec(data.prefab, pos, data.locator, _chara, false);
		if (skillEffectDelegate != null) {
			skillEffectDelegate (ref effect,_chara);
			skillEffectDelegate = null;
		}

        // For skills 11, 2 and 4, the effect's MaxLength plus one second arms the fallback in
        // ExecSkill, which queues an effect event if the motion never sends one. Example:
        // MaxLength 2.5 gives 3.5 seconds; a non-positive MaxLength leaves the fallback off.
        if (_chara._battleParamInfo.skill.id == 11 || _chara._battleParamInfo.skill.id == 2 || _chara._battleParamInfo.skill.id == 4)
        {
            var effectParam = effect.GetComponent<Battle.Effect.EffectParam>();
            if (effectParam != null)
            {
                _effectLength = effectParam.MaxLength;
                if (_effectLength > 0)
                {
                    _effectLength += 1f;
                }
            }
        }
        // Attack effects are tracked so that finishTask can release them on cancel.
        _playSkillAttackEffectList.Add(effect);
        //HitStopの値が入っていた場合executeで入れたが固まる可能性があるのでここでもHSする。遅延しているので固まらないはず。
        ExecHitStop();
    }

	/// <summary>
	/// Exec the skill end.
	/// </summary>
	/// <param name="effectIndex">Effect index.</param>
	public override void ExecSkillEndEvent(int effectIndex)
	{
		AddEventList(MotionEventType.ExecSkillEndEvent, effectIndex);
	}

	void CallExecSkillEndEvent(int effectIndex)
	{
		GameObject obj;
		// Skill 14 spawns its end effect with the true flag and passes it to ExecStatusUp as the
		// effect to keep; all other skills spawn it with false.
		if(_chara._battleParamInfo.skill.id == 14)
		{
			obj = _chara._skillEffectInfo.InstantiateSkillEffect(effectIndex, true);
			ExecStatusUp(obj);
		}
		else
		{
			obj = _chara._skillEffectInfo.InstantiateSkillEffect(effectIndex, false);
		}
	}

    private bool CanUseSkillEffect(int effectIndex)
    {
        if (_chara._skillEffect == null)
        {
            return false;
        }
        if (_chara._skillEffect.effects == null)
        {
            return false;
        }

        // Valid indices run from 0 to Length - 1; with 3 effects, both 3 and -1 fail.
        if (effectIndex < 0 || _chara._skillEffect.effects.Length - 1 < effectIndex)
        {
            return false;
        }
        return true;
    }
	/// <summary>
	/// Exec the skill.
	/// </summary>
	public override void ExecSkillEvent()
	{
		AddEventList(MotionEventType.ExecSkillEvent, -1);
	}

	void CallExecSkillEvent()
	{
		// Only skills 16, 12 and 13 react, starting the ranbu move or one of the throw actions;
		// the others ignore this event.
		if(_chara._battleParamInfo.skill.id == 16)
		{
			_ranbu.MoveStart();
		}
        else if (_chara._battleParamInfo.skill.id == 12) //投げ槍
        {
            _nage.ExexAction();
        }
        else if (_chara._battleParamInfo.skill.id == 13) //乱れ撃ち槍
        {
            _nage.ExecAroundAction();
        }
	}

	/// <summary>
	/// Exec the effect.
	/// </summary>
	public override void ExecEffectEvent()
	{
		AddEventList(MotionEventType.ExecEffectEvent, -1);
	}

	protected virtual void CallExecEffectEvent()
	{
		// Arms the attack, which the per-skill routine fires later in the same ExecSkill pass, and
		// marks the effect event as done. Skill 9 instead counts a pending hit so that
		// ExecAttackRandom can work through several; the other skills end any forced loop and
		// resume a paused animation.
		_bAttackReq = true;
		_callEffctEventExec = true;

		if(_chara._battleParamInfo.skill.id == 9)
		{
			++_randomAtkReqCounter;
		}
		else
		{
            if (_chara._charaMotionEvent != null)
			_chara._charaMotionEvent.OnForceLoopEnd();
            if (_chara._charaMotionEvent != null)
			_chara._charaMotionEvent.OnAnimationResume();
		}
	}

	/// <summary>
	/// Exec the skill damage.
	/// </summary>
	public override void ExecSkillDamageEvent(SKILL_DAMAGE_TYPE type)
	{
		AddEventList(MotionEventType.ExecSkillDamageEvent, (int)type);
	}

	void CallExecSkillDamageEvent(SKILL_DAMAGE_TYPE type)
	{
		// FINISH arms the main attack. RANBU steps go to the helper that serves the skill, and for
		// 8 and 16 a false result from ExecSmallDamage requests the skill end.
		switch(type)
		{
		case SKILL_DAMAGE_TYPE.FINISH:
			_bAttackReq = true;
			break;
		case SKILL_DAMAGE_TYPE.RANBU1:
		case SKILL_DAMAGE_TYPE.RANBU2:
		case SKILL_DAMAGE_TYPE.RANBU3:
		case SKILL_DAMAGE_TYPE.RANBU4:
		case SKILL_DAMAGE_TYPE.RANBU5:
		case SKILL_DAMAGE_TYPE.RANBU6:
		case SKILL_DAMAGE_TYPE.RANBU7:
		case SKILL_DAMAGE_TYPE.RANBU8:
		case SKILL_DAMAGE_TYPE.RANBU9:
		case SKILL_DAMAGE_TYPE.RANBU10:
			if (_chara._battleParamInfo.skill.id == 8 || _chara._battleParamInfo.skill.id == 16)
			{
                if(_ranbu.ExecSmallDamage(type) == false)
				{
					_bEndReq = true;
				}
			}
            else if (_chara._battleParamInfo.skill.id == 12 || _chara._battleParamInfo.skill.id == 13)
            {
                _nage.ExecSmallDamage(type);
            }
			break;
		}
	}
	#endregion

	#region on

	/// <summary>
	/// Ons the animation pause.
	/// </summary>
	public override void OnAnimationPause()
	{
		// Not queued, so the pause runs at once, but a second pause within 0.2 s of animation time
		// after the last one is ignored. Example: a last pause at 1.00 and a call at 1.15 give
		// 0.15, so it returns; a call at 1.25 pauses and becomes the new reference. A value of 0
		// means there was no earlier pause in this use.
		if(_lastPauseTime > 0.0f)
		{
			float sa = _chara._animInfo.animState.time - _lastPauseTime;
			if (sa < 0.2f)
			{
				return;
			}
		}
		_lastPauseTime = _chara._animInfo.animState.time;
		CallOnAnimationPause();
	}

	/// <summary>
	/// 時間かせぎ
	/// </summary>
	void CallOnAnimationPause()
	{
		_chara._charaMotionEvent.ExecAnimationPause();
	}

	/// <summary>
	/// Ons the change speed.
	/// </summary>
	public override void OnChangeMotionSpeed( int ratio )
	{
		AddEventList(MotionEventType.OnChangeMotionSpeed, ratio);
	}

	void CallOnChangeMotionSpeed(int ratio)
	{
		_chara._charaMotionEvent.ExecChangeMotionSpeed(ratio);
	}

    public override void ExecActionEvent()
    {
		AddEventList(MotionEventType.ExecActionEvent, -1);
    }

    void CallExecActionEvent()
    {
        // Arms the attack so the per-skill routine fires in this ExecSkill pass.
        _bAttackReq = true;
    }

	/// <summary>
	/// Ons the change sp bg.
	/// </summary>
	public override void OnChangeSpBg(int bgId)
	{
		AddEventList(MotionEventType.OnChangeSpBg, bgId);
	}
	void CallOnChangeSpBgt(int bgId)
	{
		// Switches to the special background and hides the marker shadow. It then gives the
		// character's bhSkill a one-second _waitTimer, which endExec waits out in real time.
		SpStageManager.ChangeSpBg(bgId, _chara);
        _chara._charaMotionEvent.SetMakerShadowActive(false);

		// direction変更が反映されるまで遅延して呼び出す
		baseBehavior skill = _chara.GetSkillBehavior();
		bhSkill skillData = skill as bhSkill;
		if (skillData == null)
		{
			return;
		}
		skillData._waitTimer = 1f;
	}

	public override void OnChangeBackBg()
	{
		AddEventList(MotionEventType.OnChangeBackBg, -1);
	}
	public void CallOnChangeBackBg()
	{
        // Unless the attack overkilled, the skill offset is moved back, the battle pause is set
        // with 0 and the shadow is restored; the background is returned in every case. After an
        // overkill, Terminate calls this again once the flag is cleared, so the full restore
        // happens there.
        if (!_chara._attackInfo.IsOverKilledAttack)
        {
            _chara._charaMotionEvent.OnMoveSkillOffsetBack();
            _chara._charaMotionEvent.OnBattlePause(0);
            _chara._charaMotionEvent.SetMakerShadowActive(true);
        }

        CallOnChangeBackBgOnly();
	}

    public override void OnChangeBackBgOnly()
    {
        AddEventList(MotionEventType.OnChangeBackBgOnly, -1);
    }
    public void CallOnChangeBackBgOnly()
    {
        // Returns the special background without a callback, and resets the ground at once when a
        // GroundManager exists.
        SpStageManager.ChangeBack(null);

        if (GroundManager.Get() != null)
        {
            GroundManager.Get().ResetImmidiate(); // 背景リセット
        }
    }

    public override void OnChangeSpRot(int rot)
	{
		AddEventList(MotionEventType.OnChangeSpRot, rot);
	}
	void CallExecChangeBgRot(int rot)
	{
		SpStageManager.SetRotaion(rot);
	}


	#endregion

	#region スキル個別処理

	/// <summary>
	/// Execs the skill.
	/// </summary>
	void ExecSkill()
	{
		// Queued events run first, so flags they set, such as _bAttackReq, reach the per-skill
		// routine in the same pass.
		EventUpdate();
		// チャージ
		if (_chara._battleParamInfo.skill.chargeTime > 0.0f && !_isChargeEnd)
		{
			// While a charge skill has not finished charging, nothing after this runs, not even
			// the per-skill attack.
			if (!IsChargeEndCheck())
			{
				return;
			}
		}

        // Fallback timer: it counts down only after an attack effect set _effectLength and before
        // any effect event has run. When it crosses zero, an effect event is queued for the next
        // pass. The first GetDeltaTime argument is false for a character in a cut-in.
        if(_effectLength > 0 && _callEffctEventExec == false)
        {
            bool isCutin = BattleManager.IsCutinChara(_chara);
            _effectLength -= BattleManagerCommon.GetDeltaTime(!isCutin, null);
            if (_effectLength < 0)
            {
                ExecEffectEvent();
            }
        }

        // Each skill id picks its routine. 11 and 17 share one, 19 to 21 share the status-up area
        // routine, 14 does nothing per frame, and ids not listed drop the character to Wait.
        switch (_chara._battleParamInfo.skill.id)
        {
            case 1:
                ExecAttackNormal();
                break;
            case 2:
                ExecAttackFrontArea(_chara._battleParamInfo.skill.atkLength);
                break;
            case 3:
                ExecAttackFunnel();
                break;
            case 6:
                ExecAttackBullet();
                break;
            case 7:
                ExecBarrierAll();
                break;
            case 8:
                ExecAttackRanbu();
                break;
            case 16:
                ExecAttackDashRanbu();
                break;
            case 12:
                ExecAttackNage();
                break;
            case 9:
                ExecAttackRandom();
                break;
            case 10:
                ExecAttackDash();
                break;
            case 11:
                ExecShootRanbu();
                break;
            case 17:
                ExecShootRanbu();
                break;
            case 14:
                break;
            case 19:
                ExecStatusUpArea();
                break;
            case 20:
                ExecStatusUpArea();
                break;
            case 21:
                ExecStatusUpArea();
                break;
			case 15:
				ExecAttackAreaDamage();
				break;
            case 13: // 乱れ撃ち槍
                ExecAttackAroundNage();
                break;
			case 4: //ガイア斬り
				ExecAttackBlockArea(true);
				break;
			case 5: //トライアングルバレット
				ExecAttackBlockArea();
				break;
			case 18: //大自爆
				ExecAttackBombArea();
				break;
            default:
                _chara._animInfo.SetState(eCharaState.Wait);
                break;
        }
    }

	/// <summary>
	/// 敵の対象を取得
	/// </summary>
	/// <returns>The target enemy.</returns>
	CharaBehavior GetTargetEnemy()
	{
		// skill
		CharaBehavior targetChara = null;
		// Prefers the current move target when it is in the skill list, otherwise the list's first
		// entry; returns null when the list is empty.
		List<Pair<CharaBehavior, float>> targetList = _chara._nearEnemyInfo.GetSkillList (false);
		if(targetList.Count > 0)
		{
			targetChara = targetList[ 0 ].Chara;
			if(_chara._moveInfo.enemyTarget != null)
			{
				targetList.ForEach( ( Pair<CharaBehavior, float> target ) => {
					if(target.Chara == _chara._moveInfo.enemyTarget)
					{
						targetChara = _chara._moveInfo.enemyTarget;
					}
				}
				);
			}
		}
		return targetChara;
	}
	
	#endregion

	#region 移動
	/// <summary>
	/// Execs the skill.
	/// </summary>
	void ExecAttackNormal()
	{
		if (_bAttackReq)
		{
			BattleParam btlPrm = _chara._battleParamInfo;
			List<Pair<CharaBehavior, float>> targetList = _chara._nearEnemyInfo.GetSkillList (false);
			if(targetList.Count > 0)
			{
				GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);
                // MULTIHIT hits every character in the skill list; otherwise only the one chosen
                // by GetTargetEnemy is hit.
                if (Constants.GetAttackFlag(btlPrm.skill.flag, ATTACK_FLAG.MULTIHIT))
                {
                    targetList.ForEach((Pair<CharaBehavior, float> elm) =>
                    {
                        _chara._attackInfo.Attack(
                            eDamageType.Skill,
                            elm.Chara,
                            _chara._battleParamInfo.skill.blowPower,
                            btlPrm.skill.flag,
                            hitEffectPrefab,
                            CalcSkillHitRate());
                    }
                );
                }
                else
                {
					CharaBehavior target = GetTargetEnemy();
                    _chara._attackInfo.Attack(
                        eDamageType.Skill,
                        target,
                        _chara._battleParamInfo.skill.blowPower,
                        btlPrm.skill.flag,
                        hitEffectPrefab,
                        CalcSkillHitRate());
                }
				// The hit rate is updated only when someone was in range, but SkillExecuted runs
				// either way, so the attack is not retried.
				_chara._charaParamInfo.UpdateSkillHitRate();
			}
			SkillExecuted();
		}
	}

	/// <summary>
	/// Execs the attack front area.
	/// </summary>
	void ExecAttackFrontArea(float length)
	{
		if (_bAttackReq)
		{
			GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);
			BattleParam btlPrm = _chara._battleParamInfo;
			eCharaType targetType = _chara._charaParamInfo.TargetCharaType;
			float direction = _chara.IsDirectionLeft ? 1 : -1;
			// Targets in front within atkRange and the signed length each get one skill hit.
			List<Pair<CharaBehavior, float>> rtn = FindChara.FindNearFront(_chara, targetType, btlPrm.skill.atkRange, length * direction);
			rtn.ForEach( ( Pair<CharaBehavior, float> tgt ) => 
			            {
				_chara._attackInfo.Attack( 
					eDamageType.Skill , 
					tgt.Chara, 
					_chara._battleParamInfo.skill.blowPower, 
					btlPrm.skill.flag,
				                      hitEffectPrefab,
				                      CalcSkillHitRate());
			}
			);
			// The mission record keeps the largest number of targets left at zero HP by a single
			// area attack.
			List<Pair<CharaBehavior, float>> rtn2 = rtn.FindAll(t => t.Chara._battleParamInfo.hp <= 0);
			if (rtn2.Count > MissionDataManager.Inst.AreaSkillKilled)
			{
				MissionDataManager.Inst.AreaSkillKilled = rtn2.Count;
			}
            // Hit stop applied by ExecHitStop is released as soon as the hits land.
            ExecEndHitStop();
            SkillExecuted();
			if(rtn.Count > 0)
			{
				_chara._charaParamInfo.UpdateSkillHitRate();
			}
		}
	}

	void ExecAttackDashRanbu()
	{
        // The helper runs every frame with the current attack flag, and a true return requests the
        // skill end.
        if (_ranbu.ExecDashRanbu(_bAttackReq))
        {
            _bEndReq = true;
        }
		if(_bAttackReq)
		{
			SkillExecuted();
		}
	}

	/// <summary>
	/// Execs the attack ranbu.
	/// </summary>
	void ExecAttackRanbu()
	{
		// The ranbu helper runs every frame with the current attack flag, and any armed attack is
		// counted at once.
		_ranbu.ExecRanbu(_bAttackReq);
		if(_bAttackReq)
		{
			SkillExecuted();
		}
	}

	/// <summary>
	/// Execs the attack bullet.
	/// </summary>
	void ExecAttackBullet()
	{
		if (_bAttackReq)
		{
			MakeBullet();
			SkillExecuted();
		}
	}

	/// <summary>
	/// Execs the attack funnel.
	/// </summary>
	void ExecAttackFunnel()
	{
		if (_bAttackReq)
		{
			ObjectInstance<FunnelBehavior> obj = _chara.InstantiateSkillObject<FunnelBehavior>();
			if (obj != null)
			{
				// The funnel is anchored at its locator if it has one, otherwise at the body.
				Transform transform = (obj.HasLocator == true) ? obj.Locator : _chara._bodyTransform;
				obj.Behavior.Initialize(_chara, transform, CalcSkillHitRate());
			}

			SkillExecuted();
		}
	}

	/// <summary>
	/// Execs the barrier all.
	/// </summary>
	void ExecBarrierAll()
	{
		if (_bAttackReq)
		{
			ObjectInstance<BarrierBehavior> obj = _chara.InstantiateSkillObject<BarrierBehavior>();
			

			if (obj != null)
			{
				BattleParam btlPrm = _chara._battleParamInfo;

                Transform originTF = (obj.Locator != null) ? obj.Locator : _chara._bodyTransform;
                int durable = btlPrm.skill.durable;
                // A durable of 0 is passed on as -1.
                if (durable == 0) durable = -1;
				obj.Behavior.Initialize(_chara, originTF, btlPrm.skill.barrierPer, btlPrm.skill.barrierVal, btlPrm.skill.activeTime, btlPrm.skill.barrierType, btlPrm.skill.barrierActiveType, durable);
			}

			SkillExecuted();
		}

	}

	void ExecAttackBlockArea(bool isNeedHitStop=false)
	{
		if (_bAttackReq)
		{
			GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);
			BattleParam btlPrm = _chara._battleParamInfo;
			eCharaType targetType = _chara._charaParamInfo.TargetCharaType;
			// Box attack in front of the character, sized by atkLength, boxWidth and boxHeight.
			// isNeedHitStop, which is true for skill 4, releases hit stop before the damage is
			// dealt.
			List<Pair<CharaBehavior, float>> rtn = FindChara.FindBox(_chara, targetType,
			                                                         btlPrm.skill.atkLength, btlPrm.skill.boxWidth, btlPrm.skill.boxHeight,
			                                                         false, true);

			if(isNeedHitStop)
			{
				ExecEndHitStop();
			}
			rtn.ForEach(
				(Pair<CharaBehavior, float> tgt) =>
				{
					_chara._attackInfo.Attack(
						eDamageType.Skill,
						tgt.Chara,
						_chara._battleParamInfo.skill.blowPower,
						btlPrm.skill.flag,
						hitEffectPrefab,
						CalcSkillHitRate());

					// The sound plays once per hit target, so n targets play it n times.
					CharaSEPlayer charaSEPlayer = _chara._bodyTransform.GetComponent<CharaSEPlayer>();
					if (charaSEPlayer != null)
					{
						charaSEPlayer.PlaySE("SE_01MAJINGER_5SSR_4HIT_SPARK");
					}
				}
			);


			List<Pair<CharaBehavior, float>> rtn2 = rtn.FindAll(t => t.Chara._battleParamInfo.hp <= 0);
			if (rtn2.Count > MissionDataManager.Inst.AreaSkillKilled)
			{
				MissionDataManager.Inst.AreaSkillKilled = rtn2.Count;
			}
            SkillExecuted();

			if(rtn.Count > 0)
			{
				_chara._charaParamInfo.UpdateSkillHitRate();
			}
		}

	}


	/// <summary>
	/// Execs the attack random.
	/// </summary>
	void ExecAttackRandom()
	{
		// Once attackCount hits are done, nothing more happens in this use.
		if(_randomAtkCounter >= _chara._battleParamInfo.skill.attackCount)
		{
			return;
		}

		if(_bAttackReq)
		{
			GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);
			BattleParam btlPrm = _chara._battleParamInfo;
			eCharaType targetType = _chara._charaParamInfo.TargetCharaType;

			// This loop always runs once. It keeps going while attack requests are still pending
			// after decrementing. With no stored position, indexing _randomVecList[0] throws.
			do
			{
				// Each pending request hits characters within 0.5 of the oldest stored position,
				// then removes that position.
				List<Pair<CharaBehavior, float>> rtn = FindChara.FindNearPoint(_chara, targetType, 0.5f, _randomVecList[0]);
				rtn.ForEach( ( Pair<CharaBehavior, float> tgt ) => 
				            {
					_chara._attackInfo.Attack( 
						eDamageType.Skill , 
						tgt.Chara, 
						btlPrm.skill.blowPower, 
						btlPrm.skill.flag,
						                      hitEffectPrefab, 
						                      CalcSkillHitRate());
				}
				);
				SkillExecuted();

				_randomVecList.Remove(_randomVecList[0]);
				--_randomAtkReqCounter;
				++_randomAtkCounter;
			}
			while(_randomAtkReqCounter > 0);

            // After the last hit the forced loop is ended and the animation resumed.
            if (_randomAtkCounter >= _chara._battleParamInfo.skill.attackCount && _chara._charaMotionEvent != null)
            {
                _chara._charaMotionEvent.OnForceLoopEnd();
                _chara._charaMotionEvent.OnAnimationResume();
                return;
            }
		}
		
		// Repeat effects start after the first effect sets the counter to 1. Every 0.1 s of battle
		// time another attack effect is queued, until attackCount effects exist. Example: with
		// attackCount 3, effects come at about 0, 0.1 and 0.2 seconds.
		if(_randomEffCounter >= _chara._battleParamInfo.skill.attackCount)
		{
			return;
		}

		if(_randomEffCounter <= 0)
		{
			return;
		}
		if(_randomWaitTimer > 0f)
		{
			_randomWaitTimer -= BattleManagerCommon.GetDeltaTime(true, null);
			if(_randomWaitTimer < 0f)
			{
				ExecSkillAttackEvent(_rondomEffectIndex);
				_randomWaitTimer = 0.1f;
				++_randomEffCounter;
			}
		}
	}

	void ExecAttackDash()
	{
		if (_bAttackReq)
		{
			BattleParam btlPrm = _chara._battleParamInfo;


			var tr = _chara._transform;

			float direction = _chara.IsDirectionLeft ? -1 : 1;
			if(!_initFlag)
			{
				// The goal x is fixed on the first armed frame as the current x plus the facing
				// times the ground skill length, so the dash length does not drift as the
				// character moves.
				_valueCounter = tr.position.x + direction * _chara._battleParamInfo.GetGroundSkillLength();
				_initFlag = true;
			}


			bool isNotScale = BattleManager.IsCutinChara(_chara);

			bool isEnd = false;
			// CalcDashVec moves one step and sets isEnd when the goal or the area edge is reached.
			Vector3 toPos = CalcDashVec(_chara, _valueCounter, direction, ref isEnd);

			_chara._moveInfo.MoveTo(toPos, true, isNotScale);

			List<Pair<CharaBehavior, float>> targets = _chara._nearEnemyInfo.GetSkillList (true);
			if(targets.Count > 0)
			{
				targets.ForEach(
					(Pair<CharaBehavior, float> elm) =>
					{
						if(elm.Chara.IsExAppearBehavior())
						{
							return;
						}

						// Each target is hit at most once per dash: _targetList records the
						// indices already hit, and StartSkill clears it.
						if(_targetList.IndexOf(elm.Chara._charaParamInfo.index) >= 0)
						{
							return;
						}

						GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);

						_chara._attackInfo.Attack(
							eDamageType.Skill,
							elm.Chara,
							_chara._battleParamInfo.skill.blowPower,
							btlPrm.skill.flag,
							hitEffectPrefab,
							CalcSkillHitRate());
						_targetList.Add(elm.Chara._charaParamInfo.index);
						// Hitting a ship or a big boss also stops the dash.
						if(elm.Chara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
						{
							isEnd = true;
						}
						if(elm.Chara._battleParamInfo.IsBigBossType)
						{
							isEnd = true;
						}
					}
				);
			}
			// The attack stays armed until the dash ends, so movement goes on every frame; only
			// then does SkillExecuted clear the flag.
			if(isEnd)
			{
                if (_chara._charaMotionEvent != null)
                {
                    _chara._charaMotionEvent.OnForceLoopEnd();
                    _chara._charaMotionEvent.OnAnimationResume();
                }
                SkillExecuted();
                if (_targetList.Count > 0)
				{
					_chara._charaParamInfo.UpdateSkillHitRate();
				}
			}
		}
	}

	void ExecShootRanbu()
	{
		if (_bAttackReq)
		{
			BattleParam btlPrm = _chara._battleParamInfo;

			// Two phases on the armed flag: first the bullet is spawned and _isRanbuBulletEnd is
			// set, then, when a later event re-arms the attack, whatever the bullet reported is
			// hit.
			if(_isRanbuBulletEnd == false)
			{
				

				_bulletRanbuData = _chara.InstantiateSkillObject<BulletRanbuBehavior>();
				if(_bulletRanbuData == null)
				{
					return;
				}
				float direction = _chara.IsDirectionLeft ? -1 : 1;
				Vector3 spawn = _bulletRanbuData.HasLocator ? _bulletRanbuData.Locator.position : _chara._transform.position;
				Vector3 start = _chara._transform.position;
				// Damage rate is the hit rate times ranbuDamageRate, or exactly 1 when that rate
				// is not positive. Example: a hit rate of 1.2 and a ranbuDamageRate of 0.5 give
				// 0.6.
				float damageVal = CalcSkillHitRate() * _chara._battleParamInfo.skill.ranbuDamageRate;
				if (_chara._battleParamInfo.skill.ranbuDamageRate <= 0)
				{
					damageVal = 1.0f;
				}
				// ShootRanbuBulletEnd is the bullet's callback, and it records the character the
				// bullet hit.
				_bulletRanbuData.Behavior.Initialize(_chara, new Vector2(btlPrm.shotSpeed * direction, 0), start, spawn, damageVal,
				                                        ShootRanbuBulletEnd                                    );
                _isRanbuBulletEnd = true;
				SkillExecuted();
				return;
			}
			else
			{
				// The rate is read before UpdateSkillHitRate, so the hit uses the value from
				// before the update. The update also runs when there is no hit character.
				float rate = CalcSkillHitRate();

				_chara._charaParamInfo.UpdateSkillHitRate();
				if(_ranbuBulletHitChara == null)
				{
					return;
				}
				GameObject hitEffectPrefab = _chara.GetSkillHitEffectPrefab(SKILL_DAMAGE_TYPE.FINISH);
				_chara._attackInfo.Attack(eDamageType.Skill, _ranbuBulletHitChara, _chara._battleParamInfo.skill.blowPower, btlPrm.skill.flag,
				                        hitEffectPrefab, rate);

                // The hit character leaves hit stop unless it is running its own skill, and its
                // skill count starts again.
                if (_ranbuBulletHitChara.IsSkillPlaying() == false)
                {
					_ranbuBulletHitChara.ChangeHitStopState(false);
                }
                _ranbuBulletHitChara.StartSkillCount();

                if (_bulletRanbuData != null && _bulletRanbuData.Behavior.IsStayBullet())
                {
                    _bulletRanbuData.Behavior.ForceDestroy(-1);
                }

				SkillExecuted();
			}
		}
	}

	/// <summary>
	/// Shoots the ranbu bullet end.
	/// </summary>
	/// <param name="hitEnemy">Chara.</param>
	void ShootRanbuBulletEnd(CharaBehavior hitEnemy = null)
	{
		// No hit requests the end; a killed target requests it only when the attack did not
		// overkill. Either way a staying bullet is destroyed. The hit character, which may be
		// null, is then recorded for ExecShootRanbu and CallExecSkillAttackEvent.
		_isRanbuBulletEnd = true;
		if(hitEnemy == null || hitEnemy._battleParamInfo.hp <= 0)
		{
            if (hitEnemy == null)
            {
                _bEndReq = true;
            }
            else if (hitEnemy._battleParamInfo.hp <= 0 && _chara._attackInfo.IsOverKilledAttack == false)
            {
                _bEndReq = true;
            }
			if (_bulletRanbuData != null && _bulletRanbuData.Behavior.IsStayBullet())
			{
				_bulletRanbuData.Behavior.ForceDestroy(-1);
			}
		}
		_ranbuBulletHitChara = hitEnemy;
	}


    public void ExecStatusUp(GameObject keepEffect)
    {
		// Applies the status-up to the caster with an optional effect to keep; skill 14 also
		// records the skill status-up info.
		_chara._charaStatus.SetStatusUpSkill(_chara, keepEffect);
        if (_chara._battleParamInfo.skill.id == 14)
        {
            _chara._charaStatus.SetSkillStatusUpInfo();
        }
    }

    public void ExecStatusUpArea()
    {
        if (_bAttackReq == false)
        {
            return;
        }

        List<CharaBehavior> charaList = new List<CharaBehavior>();
        // Skills 19 and 21 gather characters in front using the caster's own type, with isFriend
        // true only for 19. Skill 20 takes every alive, active character of that type. Ships are
        // skipped in both cases.
        if (_chara._battleParamInfo.skill.id == 19 || _chara._battleParamInfo.skill.id == 21)
        {
            bool isFriend = (_chara._battleParamInfo.skill.id == 19);
            float direction = _chara.IsDirectionLeft ? 1 : -1;
            List<Pair<CharaBehavior, float>> rtn = FindChara.FindNearFront(_chara, _chara._charaParamInfo.type, _chara._battleParamInfo.skill.atkRange, _chara._battleParamInfo.skill.atkLength * direction, isFriend);
            rtn.ForEach((Pair<CharaBehavior, float> tgt) =>
            {
                if (tgt.Chara._battleParamInfo.moveType != MOVE_TYPE.SHIP)
                {
                    charaList.Add(tgt.Chara);
                }
            }
            );
        }
        else if (_chara._battleParamInfo.skill.id == 20)
        {
            charaList = CharaManager.Search(_chara._charaParamInfo.type, TagMove.All, TagStatus.AliveActive).Copy();
        }

        charaList.ForEach((CharaBehavior tgt) =>
        {
            if (tgt._battleParamInfo.moveType == MOVE_TYPE.SHIP)
            {
                return;
            }
            tgt._charaStatus.SetStatusUpSkill(this._chara, null);
        }
        );

        // The caster's status-up info is recorded only when at least one character received the
        // status-up.
        if (charaList.Count > 0)
        {
            _chara._charaStatus.SetSkillStatusUpInfo();
        }

		SkillExecuted();

    }

	public void ExecAttackAreaDamage()
	{
		if (_bAttackReq)
		{
			ObjectInstance<AreaEffectBehavior> data = _chara.InstantiateSkillObject<AreaEffectBehavior>();
			if (data != null)
			{
				data.Behavior.Initialize(this._chara, CalcSkillHitRate());
			}
			SkillExecuted();
		}
	}

	public void ExecAttackBombArea()
	{
		if (!_bAttackReq)
		{
			return;
		}

		// Attacks the front area with length 0, then sets the caster's HP to 0. SkillExecuted
		// inside clears the flag, so later calls in the same use return at the top.
		ExecAttackFrontArea(0);

		//自爆なので入れる
		_chara._battleParamInfo.hp = 0;

		bool isAttacker = _chara._charaParamInfo.IsPlayerChara;
		//死んだ瞬間に味方キャラのリーダーステ覚醒が発動できるように（リーダーステ左→リーダーステ・右）
		List<CharaBehavior> aliveCharaList = CharaManager.Search(
			isAttacker ? TagChara.Player : TagChara.Enemy,
			TagMove.Chara,
			TagStatus.Alive).Copy();

		// Every alive character on the caster's side runs its active bonus, and the active ones
		// also run their death bonus.
		aliveCharaList.ForEach(chr =>
		{
			if(chr._charaParamInfo.isActive)
			{
				chr._battleParamInfo.AbilityExecDeathBonus();
			}
			chr._battleParamInfo.abilityData.ExecActiveBonus();
		});

		//自爆なのでキャラが見えなくなる
		if(_chara._charaParamInfo.IsPlayerChara)
		{
			PlayerManager.Get().RefreshManaList();

		}
		// Release is scheduled for any non-ship and for enemy ships; player ships stay.
		if(_chara._battleParamInfo.moveType != MOVE_TYPE.SHIP || _chara._charaParamInfo.IsEnemyChara)
		{
			_chara.SetReleaseInvoke();
		}



	}
	#endregion

	void ExecHitStop()
	{
		// Rebuilds _enemyList, only for skills 2 and 4, with the same area queries their attacks
		// use; other skills leave it empty. Same-type, inactive, ship, map-chip and big-boss
		// targets are skipped. The rest enter DamageS and hit stop unless they are already
		// hit-stopped or casting, and each has its skill count paused.
		_enemyList.Clear();

		eCharaType targetType = _chara._charaParamInfo.TargetCharaType;
		BattleParam btlPrm = _chara._battleParamInfo;

		// A NORMAL target type returns with the list already cleared.
		if (eCharaType.NORMAL == targetType) return;

		if (_chara._battleParamInfo.skill.id == 2)
		{
			float direction = _chara.IsDirectionLeft ? 1 : -1;
			_enemyList = FindChara.FindNearFront(_chara, targetType,
			                                     btlPrm.skill.atkRange, btlPrm.skill.atkLength * direction); ;
		}
		else if (_chara._battleParamInfo.skill.id == 4)
		{
			_enemyList = FindChara.FindBox(_chara, targetType,
			                               btlPrm.skill.atkLength, btlPrm.skill.boxWidth, btlPrm.skill.boxHeight,
			                               false, true);
		}
		else
		{
			// 特殊ジャンプ攻撃突撃以外はヒットストリップしない
			return;
		}

		_enemyList.ForEach((Pair<CharaBehavior, float> tgt) =>
		{
            if (tgt.Chara == null)
            {
                return;
            }

            if (tgt.Chara._charaParamInfo.type == _chara._charaParamInfo.type)
            {
                return; // 同じキャラクター属性は処理しない
            }
            if (!tgt.Chara._charaParamInfo.isActive)
            {
                return;
            }

			if (tgt.Chara._battleParamInfo.moveType == MOVE_TYPE.SHIP)
			{
				return;
			}

            if (tgt.Chara._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP)
            {
                return;
            }

			if (tgt.Chara._battleParamInfo.IsBigBossType)
			{
				return;
			}
			if (tgt.Chara._isHitStopping == false 
				&& tgt.Chara.IsSkillPlaying() == false)
			{
				tgt.Chara._animInfo.SetState(eCharaState.DamageS);
				tgt.Chara.ChangeHitStopState(true);
			}

			tgt.Chara.PouseSkillCount();
		});
	}

	void ExecEndHitStop()
	{
		// Undoes ExecHitStop for skills 2 and 4. EndHitStop releases hit stop, each listed
		// target's skill count starts again, and the list is emptied so that a second call does
		// nothing.
		if (_chara._battleParamInfo.skill.id != 2 && _chara._battleParamInfo.skill.id != 4)
		{
            return;
        }

        _enemyList.ForEach((Pair<CharaBehavior, float> tgt) =>
        {
            EndHitStop(tgt.Chara, _chara._charaParamInfo.type);

            tgt.Chara.StartSkillCount();
			
		});

        _enemyList.Clear();
	}

	void ExecAttackNage()
	{
		// The throw helper runs every frame with the current attack flag, and a true return
		// requests the skill end.
		if(_nage.ExecNage(_bAttackReq))
		{
			_bEndReq = true;
		}
		if(_bAttackReq)
		{
			SkillExecuted();
		}
	}

    void ExecAttackAroundNage()
    {
		_nage.ExecAroundNage(_bAttackReq);
        if (_bAttackReq)
        {
            SkillExecuted();
        }
    }

	/// <summary>
	/// Determines whether this instance is charge end check.
	/// </summary>
	/// <returns><c>true</c> if this instance is charge end check; otherwise, <c>false</c>.</returns>
	bool IsChargeEndCheck()
	{
        // Returns true only on the frame charging finishes or is cancelled. While StopValueCount
        // has paused it, charge time does not advance and the skill holds.
        if (_isCountPouse )
        {
            return false;
        }

        var result = false;
		_valueCounter += BattleManagerCommon.GetDeltaTime(true, null);
		// Still charging: if the HP lost since StartSkill exceeds chargeCancel, the charge is
		// cancelled; otherwise the remaining whole seconds are shown. Example: chargeTime 3 with
		// 1.2 elapsed shows 2; a start HP of 500, current HP of 380 and chargeCancel of 100 cancel
		// it.
		if (_valueCounter <= _chara._battleParamInfo.skill.chargeTime)
		{
			if (_startHP - _chara._battleParamInfo.hp > _chara._battleParamInfo.skill.chargeCancel)
			{
				// Cancel path: the end is requested, charge effects are removed and the loop
				// motion released. The character goes to Wait with DamageS queued and is pushed
				// back unless it is a stopped big boss.
				_bEndReq = true;
				RemoveChargeObjects();
                if (_chara._charaMotionEvent != null)
                {
                    _chara._charaMotionEvent.OnForceLoopEnd();
                    _chara._charaMotionEvent.OnAnimationResume();
                }
                _chara._charaParamInfo.isStateReq = eCharaState.DamageS;
                _chara._animInfo.SetState(eCharaState.Wait);
                if (_chara._battleParamInfo.moveType != MOVE_TYPE.STOP_BIG_BOSS) // ジータ③限は後退させない
                {
                    // The sign of the push is the opposite of the facing.
                    float vec = _chara.IsDirectionLeft ? 0.7515f : -0.7515f;
                    _chara._charaStatus.SetPushPower(vec, 1.0f);
                }
                result = _isChargeEnd = true;
				_chara._statusGauge.UpdateSkillNoticeNormal(false, 0);
            }
			else
			{
				int sec = (int)Mathf.CeilToInt(_chara._battleParamInfo.skill.chargeTime - _valueCounter);
				_chara._statusGauge.UpdateSkillNoticeNormal(true, sec);
			}
		}
		else
		{
			// Charge complete: the timer is reset, the notice cleared, charge effects removed and
			// the motion allowed to go on. _isChargeEnd keeps ExecSkill from calling this again.
			_valueCounter = 0f;
			_chara._statusGauge.UpdateSkillNoticeNormal(false, 0);
			RemoveChargeObjects();
            result = _isChargeEnd = true;
			if (_chara._charaMotionEvent != null)
			{
				_chara._charaMotionEvent.OnForceLoopEnd();
				_chara._charaMotionEvent.OnAnimationResume();
			}
		}

        return result;
	}

	/// <summary>
	/// Makes the bullet.
	/// </summary>
	bool MakeBullet()
	{
		Vector3 offsetVec = Vector3.zero;
		return MakeBullet(offsetVec);
	}

	/// <summary>
	/// Makes the bullet.
	/// </summary>
	/// <param name="offsetVec">Offset vec.</param>
	bool MakeBullet(Vector3 offsetVec)
	{
		// Spawn and start points get the same offsetVec, and spawn is the locator when there is
		// one. Returns false when no bullet could be made; ExecAttackBullet ignores the result.
		ObjectInstance<BulletBehavior> objInst = _chara.InstantiateSkillObject<BulletBehavior>();
		if(objInst != null)
		{
			Vector3 spawn = (objInst.HasLocator == true) ? objInst.Locator.position : _chara._transform.position;
			spawn += offsetVec;
			Vector3 start = _chara._transform.position + offsetVec;

			objInst.Behavior.Initialize(_chara, start, spawn, CalcSkillHitRate());
            return true;
		}
        return false;
	}

	/// <summary>
	/// ダメージ計算で使用する倍率を返します
	/// ブルーム(UI)で表示する倍率を返します
	/// </summary>
	public float CalcSkillHitRate()
	{
		// Additive: the hit-up value, the skill damage rate and two ability bonuses, minus the
		// skill-damage debuff. Example: 0.2 + 1.5 + 0.1 + 0 - 0.3 = 1.5.
		return _chara._charaParamInfo.skillHitUpVal + _chara._battleParamInfo.skill.damageRate + _chara._battleParamInfo.abilityData.SkillCoreDamageRate + _chara._battleParamInfo.abilityData.atkIntervalSkillUpPer - _chara._charaStatus._debuffSkillDamageRate;
	}

    public override void StopValueCount()
    {
        // Pauses the charge timing read by IsChargeEndCheck; StartValueCount resumes it.
        _isCountPouse = true;
    }

    public override void StartValueCount()
    {
        _isCountPouse = false;
    }

	/// <summary>
	/// Removes the charge objects.
	/// </summary>
	public void RemoveChargeObjects()
	{
		// Destroyed or null entries are skipped, and the list is cleared, so a second call does
		// nothing.
		foreach (GameObject obj in _chargeObjects)
		{
			if (obj == null)
			{
				continue;
			}
			UnityEngine.Object.Destroy(obj);
		}
		_chargeObjects.Clear();
	}

	/// <summary>
	/// Continues the skill init.
	/// </summary>
	public void ContinueSkillInit()
	{
		//スキルのリキャストを開始する
		_skillTime = _chara._battleParamInfo.firstAutoSkill;
		// Clears any pending request and warning, hides the notice and force-ends funnel and
		// barrier objects, so the enemy countdown starts again from firstAutoSkill.
		_chara._charaParamInfo.skillRequest = false;
		_isExecWarning = false;
		if ( _chara._statusGauge != null )
		{
			_chara._statusGauge.UpdateSkillNoticeNormal( false, 0 );
		}

		if(_chara._funnelSkillData != null)
		{
			_chara._funnelSkillData.ForceEnd();
		}
		if(_chara._barrierSkillData != null)
		{
			_chara._barrierSkillData.ForceEnd();
		}
	}

	/// <summary>
	/// ダッシュ攻撃用のロジック
	/// </summary>
	/// <param name="chara">Chara.</param>
	/// <param name="goalPosX">Goal position x.</param>
	/// <param name="dir">Dir.</param>
	/// <param name="isGoal">If set to <c>true</c> is goal.</param>
	public static Vector3 CalcDashVec( CharaBehavior chara, float goalPosX, float dir, ref bool isGoal )
	{
		// Steps 0.6 units times Time.timeScale along dir per call, clamps at goalPosX and flags
		// the goal. Example: x 10, dir -1, scale 1 and goal 9.8 give 9.4, clamped to 9.8 with
		// isGoal true. A null character returns zero and leaves isGoal unchanged.
		if(chara == null)
		{
			return Vector3.zero;
		}

		Vector3 rtn = chara._transform.position;
		rtn.x = chara._transform.position.x + 0.6f * Time.timeScale * dir;
		if(chara.IsDirectionLeft)
		{
			if(rtn.x <= goalPosX)
			{
				rtn.x = goalPosX;
				isGoal = true;
			}
		}
		else
		{
			if(rtn.x >= goalPosX)
			{
				rtn.x = goalPosX;
				isGoal = true;
			}
		}
		bool isOutOfArea = false;
		// The area check uses the current position, not the stepped one, and being out of area
		// also ends the dash.
		GroundManager.InboundArea(chara.transform.position, chara._charaParamInfo.type, ref isOutOfArea, chara._moveInfo.directionType, true);
		if ( isOutOfArea == true )
		{
			isGoal = true;
		}
		return rtn;
	}

    /// <summary>
    /// 削除時の構え解除
    /// </summary>
    /// <param name="target"></param>
    /// <param name="type"></param>
    public static bool EndHitStop(CharaBehavior target, eCharaType type)
    {
        // Returns false for null, same-type or inactive targets, and true otherwise. Hit stop is
        // released only when the target is not running a skill.
        if (target == null)
        {
            return false;
        }
        if (target._charaParamInfo.type == type)
        {
            return false;
        }
        if (target._charaParamInfo.isActive == false)
        {
            return false;
        }
        if (target.IsSkillPlaying() == false)
        {
			target.ChangeHitStopState(false);
        }
        return true;
    }

	/// <summary>
	/// Gets the skill direction.
	/// </summary>
	/// <returns>The skill direction.</returns>
	/// <param name="chara">Chara.</param>
	public static eDirectionType GetSkillDirectionType( CharaBehavior chara )
	{
		// Returns LEFT when there is no character or no battle params. A forced skill direction
		// wins; otherwise a move target, then an attack target, decides through
		// CalcAttackDirectionType; failing both, the type default applies.
		if(chara == null)
		{
			return eDirectionType.LEFT;
		}

		if(chara._battleParamInfo == null)
		{
			return eDirectionType.LEFT;
		}

		if(chara._skillForceDirection != CharaBehavior.eSkillForceDirection.DEFAULT)
		{
			return (chara._skillForceDirection == CharaBehavior.eSkillForceDirection.LEFT) ? eDirectionType.LEFT : eDirectionType.RIGHT;
		}
		eDirectionType rtn = Constants.GetDefaultDirectionType(chara._charaParamInfo.type);
		if(chara._moveInfo.enemyTarget != null)
		{
			rtn = Constants.CalcAttackDirectionType( chara, chara._moveInfo.enemyTarget);
		}
		else	if(chara._charaParamInfo.attackTarget != null)
		{
			rtn = Constants.CalcAttackDirectionType( chara, chara._charaParamInfo.attackTarget);
		}
		else
		{
			if(chara._charaParamInfo.IsPlayerChara)
			{
				// Player shooters and cannons with no target keep their facing if some character
				// on the line lies that way. If characters exist only on the other side, they turn
				// around; if none are found, the type default stays.
				if(chara._battleParamInfo.jobType == JOB_TYPE.SHOOTER || chara._battleParamInfo.jobType == JOB_TYPE.CANNON)
				{
                    //チャージスキルの向き決めを直線上にキャラクターがいるかどうかで判定するように変更
                    List<Pair<CharaBehavior, float>> rtn2 = FindChara.FindLine(
                        chara,
                        chara._charaParamInfo.TargetCharaType,
                        Constants.FIND_LINE,
                        chara._charaParamInfo.IsEnemyChara,
                        chara._charaParamInfo.IsPlayerChara,
                        false);
                    if (rtn2.Count > 0)
                    {
                        bool checkFlag = false;
                        foreach (Pair<CharaBehavior, float> pair in rtn2)
                        {
                            eDirectionType dirType = Constants.CalcAttackDirectionType(chara, pair.Chara);
                            if (chara.IsDirectionRight && dirType == eDirectionType.RIGHT)
                            {
                                rtn = eDirectionType.RIGHT;
                                checkFlag = true;
                                break;
                            }
                            if (chara.IsDirectionLeft && dirType == eDirectionType.LEFT)
                            {
                                rtn = eDirectionType.LEFT;
                                checkFlag = true;
                                break;
                            }
                        }
                        if (!checkFlag)
                        {
                            rtn = (chara.IsDirectionRight) ? eDirectionType.LEFT : eDirectionType.RIGHT;
                        }
					}
				}
			}
		}
		return rtn;
	}

    public static bool IsSkillSuccess(CharaBehavior chara)
    {
        if(chara == null)
        {
            return true;
        }

        // Looks only at the first bhSkill in the behavior array. Success means its last use was
        // not cancelled; a null character or one without a skill behavior counts as success.
        foreach(var behavior in chara._behaviorArray)
        {
            if(behavior is bhSkill == false)
            {
                continue;
            }

            var skillBehavior = (behavior as bhSkill);
            return skillBehavior._isSkillCancel == false;
        }

        return true;
    }

	/// <summary>
	/// Terminate this instance.
	/// </summary>
	public override int Terminate()
	{
		// After an overkill, each opposing character this one overkilled is deleted if its HP is
		// at zero, except an enemy with enemy info type 4, whose deletion is delayed. Its overkill
		// mark is cleared either way. The overkill flag then drops, the layer changes back,
		// CallOnChangeBackBg runs its full restore and the characters are moved back.
		if(_chara._attackInfo.IsOverKilledAttack == true)
		{
			List<CharaBehavior> targetChara = CharaManager.Search(_chara._charaParamInfo.IsPlayerChara ? TagChara.Enemy : TagChara.Player, TagMove.All, TagStatus.All).Copy();
			if(targetChara.Count > 0)
			{
				foreach( CharaBehavior target in targetChara )
				{
					if(target._attackInfo.IsOverKilledTarget( this._chara ) == true)
					{
						if(target._battleParamInfo.hp <= 0)
						{
							if(target._charaParamInfo.IsEnemyChara == true && target._enemyInfo.type == 4)
							{//一応最終ボス削除だけ遅延させる
								target._attackInfo.SetOverKilledDeleyDelete();
							}
							else
							{
								_battleManager.deleteCharaBehavior(target, false);
							}
						}
						target._attackInfo.SetOverKilledTarget( null );
					}
				}
			}
			_chara._attackInfo.SetOverKilledAttack(false);
			_chara.ChangeLayer(true);
            CallOnChangeBackBg();
            InterfaceManager.Get().MoveCharacters(null);
        }
        // Clears the continue-skill stop and calls the ranbu helper's EndHitStop for every skill,
        // not only for 8 and 16.
        InterfaceManager.Get().ContinueSkillStopClear();
		_ranbu.EndHitStop();

		// スキル終了時に戦艦行動フラグを落とす
		this._chara._battleParamInfo.IsRunSkillBattleShipAction = false;

		return base.Terminate();

	}

	/// <summary>
	/// Hook that gets the spawned attack effect by ref, along with the caster.
	/// CallExecSkillAttackEvent calls it once and then resets it.
	/// </summary>
	public delegate void SkillEffectDelegate(ref GameObject effectRoot,CharaBehavior cb);
	private SkillEffectDelegate skillEffectDelegate = null;
	public void SetSkillEffectDelegate(SkillEffectDelegate call)
	{
		this.skillEffectDelegate = call;
	}
}

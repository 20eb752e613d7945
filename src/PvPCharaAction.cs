/*
 * Drives one character's turn in a PvP battle as a per-frame step machine: each step method does
 * its work and then assigns the next step to proc.Func, and Update calls proc.Execute every frame
 * while a step is set. A normal or skill action runs target search, an optional walk to the
 * target, the attack and its wait, a walk back to the start position, and a final EndAll that adds
 * to the turn count and fires the caller's callbacks; a mind action skips all walking. A Start
 * made while a step is still set is stored in AtionReadyStart and replayed by EndAll, so actions
 * queue instead of overlapping. Special entry and exit walks use a separate specialProc driven by
 * SpecialUpdate, while the helper objects built in the constructor supply the parameters, state
 * checks, motion events and effects the steps consult.
 */
using System;
using Battle;
using UnityEngine;
using Battle.Sound;

/// <summary>
/// PVPキャラアクション
/// </summary>
public class PvPCharaAction
{
    #region 定義

    /// <summary>
    /// 攻撃タイプ
    /// </summary>
    public enum AttackType
    {
        NORMAL,     // 通常攻撃
        SKILL,      // 必殺技
        MIND,       // 精神
        COMBI       // 合体必殺技
    }

    #endregion

    #region フィールド

    /// <summary>
    /// Setup for the next action, built by Start or StartSub; it runs at once when no step is set,
    /// otherwise EndAll runs it after the current action. Only one is kept, so a second Start while
    /// busy replaces the first.
    /// </summary>
    private System.Action AtionReadyStart;                          // アクション準備開始

    /// <summary>
    /// Invoked at most once per action: in ReturnStart once the character is within 0.1 of its
    /// start position, or in EndAll if it has not fired yet.
    /// </summary>
    public Action<CharaBehavior> ActionReturning;                   // 行動中(次の行動開始)
    public Action<bool> ActionFinished;                             // 行動終了

    private CharaBehavior cb;                                       // キャラビヘイビア
    private CharaBehavior target;                                   // 対象

    /// <summary>
    /// Seconds of normal-attack animation still to play, counted down in AttackWait and scaled by
    /// the attack motion speed.
    /// </summary>
    private float attackAnimWait;                                   // 攻撃終了アニメーション待ち
    private AttackType atkType;                                     // 攻撃タイプ

    private PVPCharaMotionEvent motionEvent;                        // 動作イベント
    private PVPCharaParam param;                                    // パラメーター
    private PVPCharaStateCheck state;                               // ステート情報
    private PVPCharaStatusEffect statusEffect;                      // 状態異常パーティクル
    private PVPCharaBuffKeepEffect keepEffect;                      // スキル継続エフェクト
    /// <summary>
    /// Holds the current action step; Update runs it only while its Func is set.
    /// </summary>
    private Procedure proc;                                         // プロシージャ
    /// <summary>
    /// Holds the special walk step, run only by SpecialUpdate and never by Update.
    /// </summary>
    private Procedure specialProc;                                  // プロシージャ

    /// <summary>
    /// Decided in CheckMoveType; a big boss attacker always gets false.
    /// </summary>
    private bool moveToTarget;                                      // ターゲットに移動するか

    private bool isCounterAction;                                   // カウンター攻撃か
    private bool isExtraAttack;                                     // 追加攻撃

    /// <summary>
    /// True only for SKILL actions, from setup until EndAll clears it.
    /// </summary>
    private bool skill_attacking;                                   // 必殺技攻撃中
    /// <summary>
    /// Extra normal hits made in this action; reset to 0 at each setup and passed to
    /// CheckComboAttack.
    /// </summary>
    private int combo_attack_cnt;                                   // コンボ回数
    /// <summary>
    /// Set by StartCombiSkillMain and cleared in EndAll; in a combined skill only the main
    /// character empties its gauge and does the turn bookkeeping.
    /// </summary>
    private bool isCombiSkillMain;                                  // 合体必殺技中

    #endregion

    #region プロパティ

    /// <summary>
    /// 合体必殺技中か
    /// </summary>
    public bool IsCombiSkillMain { get { return isCombiSkillMain; } }
    /// <summary>
    /// 動作イベント
    /// </summary>
    public PVPCharaMotionEvent MotionEvent { get { return motionEvent; } }
    /// <summary>
    /// 状態異常パーティクル
    /// </summary>
    public PVPCharaStatusEffect StatusEffect { get { return statusEffect; } }
    /// <summary>
    /// パラメーター
    /// </summary>
    public PVPCharaParam Param { get { return param; } }
    /// <summary>
    /// ステート情報
    /// </summary>
    public PVPCharaStateCheck State { get { return state; } }
    /// <summary>
    /// スキル継続エフェクト
    /// </summary>
    public PVPCharaBuffKeepEffect KeepEffect { get { return keepEffect; } }
    /// <summary>
    /// 特殊移動終了
    /// </summary>
    public bool EndSpecialMove { get; private set; }

    // 攻撃の対象
    public CharaBehavior Target { get { return target; } }
    // 必殺技攻撃中
    public bool SkillAttacking { get { return skill_attacking; } }
    // カウンター攻撃中
    public bool IsCounterAttack { get { return isCounterAction; } }

    #endregion

    #region パブリックメソッド

    public PvPCharaAction(CharaBehavior cb, Transform bone_root_parent)
    {
        // Starts true because no special walk is running yet.
        EndSpecialMove = true;
        this.cb = cb;
        proc = new Procedure();
        specialProc = new Procedure();
        param = new PVPCharaParam(cb);
        motionEvent = new PVPCharaMotionEvent(cb);
        state = new PVPCharaStateCheck(cb);
        statusEffect = new PVPCharaStatusEffect(cb);
        keepEffect = new PVPCharaBuffKeepEffect(cb, bone_root_parent);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public bool Update()
    {
        // Parameters and status effects update every frame, even while an action step is running.
        param.UpdateParam();
        statusEffect.Update();

        // Returns true while an action step is set; the step run by Execute may replace itself
        // with the next one.
        if (proc != null && proc.Func != null)
        {
            proc.Execute();
            return true;
        }

        //浮遊防止
        if (Vector3.Distance(cb._transform.position, param.StartPos) > 0.01f)
            cb._transform.position = param.StartPos;

        // state.Update runs only when no action step is set, after the idle position snap above.
        state.Update();

        return false;
    }

    /// <summary>
    /// スペシャル更新
    /// </summary>
    public void SpecialUpdate()
    {
        // Status effects update every call, whether or not a special walk is running.
        if (specialProc != null && specialProc.Func != null)
            specialProc.Execute();
        statusEffect.Update();
    }

    /// <summary>
    /// 開始準備
    /// </summary>
    public bool ReadyAction()
    {
        SeManager.PlaySE(SEBattleDef.SHIP_HANGER, false);
        //ステートのエフェクト表示
        state.ShowCurrentEffect();
        // isMindExec becomes true exactly when GetRemainingMindTurn returns 0.
        cb._battleParamInfo.isMindExec = param.GetRemainingMindTurn() == 0;
        // The expiry checks for mind, skill, ability, formation and status effects all run before
        // the turn-start parameter additions that follow.
        param.AddMindParam.ExecRegenerate();
        param.AddMindParam.MindEndCheck();
        param.AddSkillParam.SkillBuffEndCheck();
        param.AddAbilityParam.AbilityEndCheck();
        param.AddFormationParam.AbilityEndCheck();
        StatusEffect.AllEndCheck();
        param.AddAbilityParam.ExecParamAddTurnStart();
        param.AddAbilityParam.ExecParamAddTurnStartAll();
        param.AddAbilityParam.ExecParamAddTurnStartWeak();
        param.AddFormationParam.ExecParamAddTurnStart();
        // Returns whatever State.DeadCheck reports once the turn-start effects are applied.
        return State.DeadCheck();
    }

    /// <summary>
    /// スタート
    /// </summary>
    public void Start(AttackType atkType, CharaBehavior target = null, Action<CharaBehavior> ActionReturning = null, Action<bool> ActionFinished = null, bool isCounterAction = false, bool isExtraAttack = false)
    {
        // The battleship button is disabled for any non-battleship attacker as soon as Start is
        // called, even when the action itself is deferred; SKILL and MIND also hide the button and
        // icon, which ReturnEnd shows again only after a SKILL action.
        if (cb != null  && cb._charaParamInfo != null && !cb._charaParamInfo.isBattleShipAttacker && PVPInterfaceManager.Inst != null)
        {
            PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);
            if (atkType == AttackType.SKILL || atkType == AttackType.MIND)
            {
                PVPInterfaceManager.Inst.ShowBattleShipAttackBtn(false);
                PVPInterfaceManager.Inst.SetActiveBattleShipIcon(false);
            }
        }

        // The closure captures the arguments, so a deferred start uses exactly the values given
        // here.
        AtionReadyStart = () =>
        {
            this.atkType = atkType;
            this.ActionReturning = ActionReturning;
            this.ActionFinished = ActionFinished;

            this.target = target;
            this.isCounterAction = isCounterAction;
            this.isExtraAttack = isExtraAttack;
            this.skill_attacking = (atkType == AttackType.SKILL);
            this.combo_attack_cnt = 0;

            // MIND goes straight to MindStart with the given target, with no search and no walk.
            if(atkType == AttackType.MIND)
            {
                proc.Func = MindStart;
            }
            else
            {
                if(atkType == AttackType.SKILL)
                {
                    cb._battleParamInfo.IsRunSkillBattleShipAction = true;
                }

                // A missing or dead target triggers a search; a living one goes straight to the
                // move check.
                if (target == null || !target.IsAlive())
                {
                    proc.Func = FindTarget;
                }
                else
                {
                    proc.Func = CheckMoveType;
                }
            }
        };

        // 移動か攻撃の待ちモードの場合
        if (proc != null && proc.Func != null)
        {
            // Busy: the setup stays pending and EndAll runs it after the current action finishes.
            return;
        }

        // Runs now and is cleared so that EndAll does not replay it.
        AtionReadyStart();
        AtionReadyStart = null;
    }

    /// <summary>
    /// スタート (合体必殺メイン)
    /// </summary>
    public void StartCombiSkillMain(CharaBehavior target = null, Action<CharaBehavior> ActionReturning = null, Action<bool> ActionFinished = null, bool isCounterAction = false, bool isExtraAttack = false)
    {
        // Set before Start so that SkillEnd and EndAll treat this character as the main one.
        isCombiSkillMain = true;

        Start(AttackType.SKILL, target, ActionReturning, ActionFinished, isCounterAction, isExtraAttack);
    }

    /// <summary>
    /// スタート (合体必殺サブ)
    /// </summary>
    public void StartCombiSkillSub(CharaBehavior target = null, Action<CharaBehavior> ActionReturning = null, Action<bool> ActionFinished = null, bool isCounterAction = false, bool isExtraAttack = false)
    {
        // Goes through StartSub, so the interface is untouched and isCombiSkillMain keeps its
        // value.
        StartSub(AttackType.SKILL, target, ActionReturning, ActionFinished, isCounterAction, isExtraAttack);
    }

    /// <summary>
    /// スタート
    /// </summary>
    public void StartSub(AttackType atkType, CharaBehavior target = null, Action<CharaBehavior> ActionReturning = null, Action<bool> ActionFinished = null, bool isCounterAction = false, bool isExtraAttack = false)
    {
        // Same setup as Start but without the interface changes and without the MIND branch; every
        // type goes through target search or the move check.
        AtionReadyStart = () =>
        {
            this.atkType = atkType;
            this.ActionReturning = ActionReturning;
            this.ActionFinished = ActionFinished;

            this.target = target;
            this.isCounterAction = isCounterAction;
            this.isExtraAttack = isExtraAttack;
            this.skill_attacking = (atkType == AttackType.SKILL);
            this.combo_attack_cnt = 0;

            if (atkType == AttackType.SKILL)
            {
                cb._battleParamInfo.IsRunSkillBattleShipAction = true;
            }

            if (target == null || !target.IsAlive())
            {
                proc.Func = FindTarget;
            }
            else
            {
                proc.Func = CheckMoveType;
            }
        };

        // 移動か攻撃の待ちモードの場合
        if (proc != null && proc.Func != null)
        {
            return;
        }

        AtionReadyStart();
        AtionReadyStart = null;
    }

    #endregion

    #region プライベートメソッド

    /// <summary>
    /// ターゲット検索
    /// </summary>
    public void FindTarget()
    {
        PVPDebugLog.Log(cb.CharaName + " : ターゲット検索");
        // A provoking character from the status effects takes precedence over the normal target
        // search.
        target = StatusEffect.ProvokeChara;
        if(target == null)
        {
            target = PVPCharaFindTargetAtk.FindAtkTarget(cb);
        }
        else
        {
            PVPDebugLog.Log(cb.CharaName + " : (挑発ターゲット)" + target.CharaName);
        }

        // ターゲットが存在しない時は終了
        if (target == null)
        {
            // With no target (the last enemy fell before this unit's attack) the action ends at
            // once: no return walk; EndAll's finish callbacks let the turn loop see the wave's end.
            proc.Func = EndAll;
        }
        // ターゲットが存在する時は移動チェック
        else
        {
            PVPDebugLog.Log(cb.CharaName + " : (検索されたターゲット)" + target.CharaName);
            proc.Func = CheckMoveType;
        }
    }

    /// <summary>
    /// 移動タイプのチェック
    /// </summary>
    private void CheckMoveType()
    {
        // A big boss attacker never walks. Otherwise CheckSkillMoveTarget decides: NORMAL always
        // walks and SKILL walks only when SkillDistance is nonzero, so a skill with distance 0
        // goes straight to AttackSkillStart.
        if (param.AddUnitParam.IsBigBoss)
        {
            moveToTarget = false;
        }
        else
        {
            moveToTarget = CheckSkillMoveTarget(atkType, param.SkillDistance);
        }
        if (moveToTarget)
        {
            proc.Func = MovePreparation;
        }
        else
        {
            // MIND never reaches here, since setup sends it to MindStart.
            switch (atkType)
            {
                case AttackType.NORMAL:
                    proc.Func = AttackNormalStart;
                    break;
                case AttackType.SKILL:
                case AttackType.COMBI:
                    proc.Func = AttackSkillStart;
                    break;
            }
        }
    }

    /// <summary>
    /// 移動準備
    /// </summary>
    private void MovePreparation()
    {
        PVPDebugLog.Log(cb.CharaName + " : 移動開始");
        // The walk animation is set once; MoveStart then repeats every frame until arrival.
        cb._animInfo.SetState(eCharaState.Walk);
        proc.Func = MoveStart;
    }

    /// <summary>
    /// 移動開始
    /// </summary>
    private void MoveStart()
    {
        // GetMovePosOffset returns 0 only for a SKILL whose SkillDistance is 0 or less, and then
        // the attack starts where the character stands.
        float move_range_offset = GetMovePosOffset();
        if (move_range_offset == 0)
        {
            MoveEnd();
            return;
        }

        // 移動先情報
        float target_offset = 0;
        if (target != null)
        {
            target_offset = target._battleParamInfo.modelScale;
        }
        // The destination is beside the target on the attacker's side, +x for players and -x for
        // enemies, pushed out by the offset plus the target's model scale. Example: a shooter
        // player (offset 1) and a target at x=2 with modelScale 0.5 give x=3.5.
        var move_pos = target._transform.position + (cb._charaParamInfo.IsPlayerChara ? Vector3.right : Vector3.left) * (move_range_offset + target_offset);
        // Against a big boss the z coordinate is fixed to that of grid position (3, 1).
        if (target.pvpCharaAction.param.AddUnitParam.IsBigBoss)
        {
            //基本的に大ボスは下側からのみ攻撃
            move_pos.z = GroundManager.GetPosFloatGrid(3, 1, false).z;
        }
        // A whole-stage skill overrides everything above and walks to SkillCommonArea for this
        // character's type.
        if (atkType == AttackType.SKILL && param.SkillRangeBit == 0)
        {
            //必殺技の移動範囲が0 =ステージ全体の場合、ステージ中央へ移動
            move_pos = PVPContext.SkillCommonArea(cb._charaParamInfo.type);
        }

        // 移動
        if (cb._moveInfo.MoveTo(move_pos, false, false, false, 10f, false) < Constants.POSITION_DIFF_THRES)
        {
            // MoveTo is called each frame at speed 10, and the walk ends once its returned value
            // drops under POSITION_DIFF_THRES.
            PVPDebugLog.Log(cb.CharaName + " : 移動終了");
            MoveEnd();
        }
    }


    /// <summary>
    /// 移動終了
    /// </summary>
    private void MoveEnd()
    {

        // Picks the attack for the action type; reached from MoveStart on arrival or directly when
        // the offset is 0.
        switch (atkType)
        {
            case AttackType.NORMAL:
                proc.Func = AttackNormalStart;
                break;
            case AttackType.SKILL:
                proc.Func = AttackSkillStart;
                break;
        }
    }

    /// <summary>
    /// 通常攻撃スタート
    /// </summary>
    private void AttackNormalStart()
    {
        PVPDebugLog.Log(cb.CharaName + " : 通常攻撃開始");
        // Normal attacks pass range 1, where skills pass SkillRangeBit.
        motionEvent.SetupTarget(target, AttackType.NORMAL, 1);
        // The wait is the animation length read right after SetupTarget starts the attack.
        attackAnimWait = cb._animInfo.AnimLength;
        proc.Func = AttackWait;
    }

    /// <summary>
    /// 通常攻撃終了待ち
    /// </summary>
    private void AttackWait()
    {
        motionEvent.Update();
        // Example: AnimLength 1.2 with attack motion speed 2 finishes after 0.6 seconds of battle
        // time.
        attackAnimWait -= BattleManagerCommon.GetDeltaTime(true)
                            * cb._charaStatus.GetAttackMotionSpeed();
        if (attackAnimWait <= 0)
        {
            // Counter attacks leave the move gauge as it is.
            if (cb._statusGauge != null && !isCounterAction)
            {
                cb._statusGauge.SetPVPMoveGauge(0);
            }
            PVPDebugLog.Log(cb.CharaName + " : 通常攻撃終了");
            attackAnimWait = 0;
            motionEvent.End();
            // Another hit follows only while the target lives and CheckComboAttack accepts the
            // current count; the first check sees 0, the next 1, and so on.
            if (target != null && target.IsAlive() &&
                param.AddAbilityParam.CheckComboAttack(combo_attack_cnt))
            {
                combo_attack_cnt++;
                proc.Func = AttackNormalStart;
            }
            else
            {
                proc.Func = ReturnPreparation;
            }
        }
    }

    /// <summary>
    /// 必殺技スタート
    /// </summary>
    private void AttackSkillStart()
    {
        PVPDebugLog.Log(cb.CharaName + " : 必殺技発動");

        //必殺技情報初期化
        cb._attackInfo.SkillKilledNum = 0;
        // Resets the per-skill results that SkillWait reads for the cut-in decision.
        cb._attackInfo.IsFinalMovieSkill = false;
        cb._attackInfo.IsSkillMoviewSkip = false;
        cb._attackInfo.SetOverKilledAttack(false);

        cb._battleParamInfo.IsRunSkillBattleShipAction = true;

        // Skills use SkillRangeBit as the range of the motion event.
        motionEvent.SetupTarget(target, AttackType.SKILL, param.SkillRangeBit);
        proc.Func = SkillWait;

        //攻撃カウント
        if (cb._charaParamInfo.IsPlayerChara && !cb._charaParamInfo.isBattleShipAttacker)
        {
            // Mission counters count only for player characters that are not battleship attackers;
            // job types not listed add nothing.
            switch (cb._battleParamInfo.jobType)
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
    }

    /// <summary>
    /// 必殺技終了待ち
    /// </summary>
    private void SkillWait()
    {
        // Waits until motionEvent.Update returns false and the animation has stopped playing.
        if (!motionEvent.Update() && !cb._animInfo.IsAnimPlaying)
        {
            bool can_play_movie = false;

            //チェイサーの最終攻撃必殺技はムービーを見せるか
            if (cb._charaParamInfo.isGuardian ||
                cb._charaParamInfo.isHelpAttacker ||
                cb._charaParamInfo.isBattleShipAttacker ||
                cb._battleParamInfo.IsOmegaSkill ||
                (cb._battleParamInfo.IsCombiSkill && cb._battleParamInfo.IsCombiSkillLeader))
            {
                // Only these kinds of characters or skills may show the final skill movie.
                can_play_movie = true;
            }

            bool cutin_play = false;

            // 合体スキルリーダー以外はムービー移行は行わない
            // アタッカーリーダー以外はムービーを見ない設定でもムービーを見せない
            if (cb._battleParamInfo.IsStartCombiSkill)
            {
                // In a combined skill only the leader decides, and it needs a kill by any member
                // of CombiSkillCharaList; every other member ends without the cut-in.
                if (cb._battleParamInfo.IsCombiSkillLeader)
                {
                    bool flag = false;
                    foreach (CharaBehavior combi_chara in Battle.CharaManager.CombiSkillCharaList)
                    {
                        if (combi_chara._attackInfo.SkillKilledNum > 0)
                        {
                            flag = true;
                        }
                    }

                    if (flag && cb._attackInfo.IsFinalMovieSkill && !cb._attackInfo.IsSkillMoviewSkip && can_play_movie)
                    {
                        cutin_play = true;
                    }
                }
            }
            else
            {
                //チェイサーの最終攻撃判定
                if (cb._attackInfo.SkillKilledNum > 0 && cb._attackInfo.IsFinalMovieSkill && !cb._attackInfo.IsSkillMoviewSkip && can_play_movie)
                {
                    cutin_play = true;
                }

            }
            // Solo skills need their own kill, the final-movie flag, no skip and can_play_movie;
            // the cut-in path rejoins SkillEnd after the movie.
            if (cutin_play)
            {
                proc.Func = FinalSkillMovie;
            }
            else
            {
                proc.Func = SkillEnd;
            }
        }
    }


    //必殺技ムービーEvent
    private void FinalSkillMovie()
    {
        // With Func cleared, Update treats the character as idle until the cut-in calls
        // FinalSkillMovieEnd and a step is set again.
        proc.Func = null;
        //チェイサーの最終攻撃
        PVPInterfaceManager.Inst.FinalExecSkillCutInEvent(cb, FinalSkillMovieEnd, 99);
    }
    //ムービーEventで更にプロシージャを使っているのがいやだったから
    private void FinalSkillMovieEnd()
    {
        // Routes through FinalSkillMovieEndWait, so SkillEnd runs from a later Execute instead of
        // inside the cut-in callback.
        proc.Func = FinalSkillMovieEndWait;
    }
    private void FinalSkillMovieEndWait()
    {
        proc.Func = SkillEnd;
    }

    /// <summary>
    /// 必殺技終了
    /// </summary>
    private void SkillEnd()
    {
        PVPDebugLog.Log(cb.CharaName + " : 必殺技終了");
        //必殺技終了
        motionEvent.End();

        //ステータスゲージの更新（ブレイク時はゲージ０に、それ以外は現在のスキルターン数を反映）
        if (cb._statusGauge != null)
        {
            // In a combined skill only the main character outside a counter empties its gauge; any
            // other skill user always empties it.
            if (cb._battleParamInfo.IsCombiSkill)
            {
                if (isCombiSkillMain && !isCounterAction)
                {
                    cb._statusGauge.SetPVPMoveGauge(0);
                }
            }
            else
            {
                cb._statusGauge.SetPVPMoveGauge(0);
            }
        }
        cb._isUpdateGaugePosition = true;
        //チェイサーの最終攻撃リセット
        if (cb._attackInfo.IsOverKilledAttack)
        {
            // The stage reset runs only when the skill was flagged as an overkill attack.
            Stage.SpStageManager.Reset();
        }

        if (cb._charaParamInfo.isCutinEventCalled)
        {
            bool fin_cutin_flag = CutinManager.checkPlayOmegaskillMovie(cb._battleParamInfo, true);
        }

        // Skills walk back the same way normal attacks do.
        proc.Func = ReturnPreparation;
    }

    /// <summary>
    /// 精神開始
    /// </summary>
    private void MindStart()
    {
        // Cleared again in ReturnEnd.
        cb._battleParamInfo.IsRunMindBattleShipAction = true;
        PVPDebugLog.Log(cb.CharaName + " : 精神発動");

        SeManager.PlaySE(SEBattleDef.MIND_CUTIN, false);
        motionEvent.SetupTarget(target, AttackType.MIND, 1);
        proc.Func = MindWait;

        //攻撃カウント
        if (cb._charaParamInfo.IsPlayerChara)
        {
            // Only player characters add to the mind mission count.
            MissionDataManager.Inst.MindCount++;
        }
    }

    /// <summary>
    /// 精神終了待ち
    /// </summary>
    private void MindWait()
    {
        // Polls ExecMind each frame until it reports true.
        if (motionEvent.ExecMind())
        {
            proc.Func = MindEnd;
        }
    }

    /// <summary>
    /// 精神終了
    /// </summary>
    private void MindEnd()
    {
        PVPDebugLog.Log(cb.CharaName + " : 精神終了");
        motionEvent.End();
        // Goes straight to ReturnEnd, since a mind action never left its start position.
        proc.Func = ReturnEnd;
    }

    /// <summary>
    /// 戻り準備
    /// </summary>
    private void ReturnPreparation()
    {
        PVPDebugLog.Log(cb.CharaName + " : 元の位置に移動開始");
        // The walk animation is set once; ReturnStart then repeats every frame until arrival.
        cb._animInfo.SetState(eCharaState.Walk);
        proc.Func = ReturnStart;
    }

    /// <summary>
    /// 戻り開始
    /// </summary>
    private void ReturnStart()
    {
        // ActionReturning fires as soon as the character is within 0.1 of its start, on the first
        // frame if it never walked, and is cleared so it fires once.
        if (Vector3.Distance(param.StartPos, cb._transform.position) < 0.1f) {
            if (ActionReturning != null) {
                ActionReturning(cb);
                ActionReturning = null;
            }
        }
        // The return walk uses speed 14 against 10 for the approach, and on arrival the position
        // is snapped exactly to StartPos.
        if (cb._moveInfo.MoveTo(param.StartPos, false, false, false, 14f, true) < Constants.POSITION_DIFF_THRES)
        {
            cb._transform.position = param.StartPos;
            PVPDebugLog.Log(cb.CharaName + " : 元の位置に移動終了");
            proc.Func = ReturnEnd;
        }
    }

    /// <summary>
    /// 戻り終了
    /// </summary>
    private void ReturnEnd()
    {
        //スキルボタン制御
        if (atkType == AttackType.SKILL && PVPInterfaceManager.Inst != null)
        {
            // Only after a SKILL: the button and icon hidden by Start are shown again, but for a
            // player character the button stays disabled.
            PVPInterfaceManager.Inst.ShowBattleShipAttackBtn(true);
            PVPInterfaceManager.Inst.SetActiveBattleShipIcon(true);
            if (cb._charaParamInfo.IsPlayerChara)
            {
                PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);
            }

        }
        if (PVPInterfaceManager.Inst != null)
        {
            // Game speed is restored after every action type.
            PVPInterfaceManager.Inst.RestoreSpeed();
        }

        //攻撃終了処理
        if (cb._charaParamInfo.IsPlayerChara)
        {
            // Players face left and enemies right, matching the sides used for the approach
            // position in MoveStart.
            cb._charaMat.SetDirection(eDirectionType.LEFT);
        }
        else
        {
            cb._charaMat.SetDirection(eDirectionType.RIGHT);
        }
        cb._animInfo.SetState(eCharaState.Wait);

        // Both battleship action flags are cleared for every action type.
        cb._battleParamInfo.IsRunMindBattleShipAction = false;
        cb._battleParamInfo.IsRunSkillBattleShipAction = false;

        // Combined skill members mark themselves finished and wait for the others; everyone else
        // ends now.
        if (cb._battleParamInfo.IsStartCombiSkill)
        {
            cb._battleParamInfo.SetCombiSkillEnd(true);
            proc.Func = WaitCombiSkillAllEnd;
        }
        else
        {
            proc.Func = EndAll;
        }
    }

    /// <summary>
    /// 全員の合体スキル終了を待つ
    /// </summary>
    private void WaitCombiSkillAllEnd()
    {
        //全員の合体スキル終了チェック
        foreach (CharaBehavior combi_chara in Battle.CharaManager.CombiSkillCharaList)
        {
            // Polls each frame and returns while any member lacks IsCombiSkillEnd; an empty list
            // passes at once.
            if (!combi_chara._battleParamInfo.IsCombiSkillEnd)
            {
                return;
            }
        }
        proc.Func = EndAll;
    }

    /// <summary>
    /// 全て終了
    /// </summary>
    private void EndAll()
    {
        // 合体スキル中は終了時に親側でフラグを立てるのでそちらで実行
        if (!cb._battleParamInfo.IsStartCombiSkill || (cb._battleParamInfo.IsStartCombiSkill && IsCombiSkillMain))
        {
            // ゲーム一時停止中は終了処理を待つ
            if (PVPBattleManager.Inst != null && PVPBattleManager.Inst.GamePause)
            {
                // While paused, EndAll stays the step and is retried next frame, and no callback
                // has fired yet.
                return;
            }

            proc.Func = null;
            skill_attacking = false;

            // 同じ移動速度のキャラクターのターン数を補正
            PVPTurnManager.Inst.CorrectionAll();

            // The turn count rises only for NORMAL or SKILL actions that are neither counter nor
            // extra attacks; MIND never adds to it.
            if(atkType == AttackType.NORMAL || atkType == AttackType.SKILL)
            {
                if(!isCounterAction && !isExtraAttack)
                {
                    param.Turn++;   // ターン加算
                }
            }
        }

        if (cb._battleParamInfo.IsStartCombiSkill)
        {
            // Every combined skill participant calls FinishCombiSkill, main or not.
            cb._battleParamInfo.FinishCombiSkill();
        }
        isCombiSkillMain = false;

        if (ActionReturning != null)
        {
            // Cleared before the call, so callbacks installed by a Start made inside it, which
            // runs at once when Func is already null, are kept.
            var action = ActionReturning;
            ActionReturning = null;
            action(cb);
        }

        if (ActionFinished != null)
        {
            ActionFinished(true);
            ActionFinished = null;
        }

        // A start deferred because this character was busy runs last, after the old callbacks, and
        // begins the next action.
        if (AtionReadyStart != null)
        {
            AtionReadyStart();
            AtionReadyStart = null;
        }
    }

    /// <summary>
    /// 特殊移動移動
    /// </summary>
    public void SpecialMoveMove(bool moveIn = true)
    {
        // Cancels any action step, puts the character at the start of the special path and hands
        // movement to specialProc.
        proc.Func = null;
        cb._animInfo.SetState(eCharaState.Walk);
        var pos_info = SpecialMoveInfo(moveIn);
        cb.transform.position = pos_info.Item1;
        if(moveIn)
        {
            if(cb._statusGauge != null)
            {
                // The gauge is moved to the body's position before the character is shown.
                cb._statusGauge.UpdatePosition(cb._bodyTransform.position);
            }
            cb.SetActive(true,true);
        }
        // Stays false until the special walk reaches its end distance or SpecialMoveMoveEnd is
        // called.
        EndSpecialMove = false;
        specialProc.Func = () =>
        {
            // Walking in ends within 0.01 of the slot; walking out ends once within 4 of a point 5
            // units away, so after about 1 unit of walking.
            float end_distance = moveIn ? 0.01f : 4f;
            if (cb._moveInfo.MoveTo(pos_info.Item2, false, false, false, 4f, true) < end_distance)
            {
                if(moveIn)
                {
                    cb._animInfo.SetState(eCharaState.Wait);
                }
                EndSpecialMove = true;
            }
        };
    }

    /// <summary>
    /// 特殊移動移動終了
    /// </summary>
    public void SpecialMoveMoveEnd()
    {
        // Stops the special walk wherever it is and reports it finished; the animation state is
        // left unchanged.
        specialProc.Func = null;
        EndSpecialMove = true;
    }

    #endregion

    #region ユーティリティメソッド

    /// <summary>
    /// 目的地までの移動が必要かのチェック
    /// </summary>
    private bool CheckSkillMoveTarget(AttackType atkType, int skillDistance)
    {
        switch (atkType)
        {
            case AttackType.NORMAL:
                return true;
            case AttackType.SKILL:
                return skillDistance != 0;
            case AttackType.MIND:
                return false;
        }

        // Any other type, such as COMBI, walks.
        return true;
    }

    /// <summary>
    /// ターゲット移動位置
    /// </summary>
    private float GetMovePosOffset()
    {
        // Base 0.1, or 1 for SHOOTER and CANNON; a SKILL overrides both with SkillDistance minus
        // 0.5, floored at 0, so SkillDistance 3 gives 2.5.
        float move = 0.1f;

        // 攻撃するキャラクターの移動位置（距離）
        if (cb._battleParamInfo.jobType == JOB_TYPE.SHOOTER || cb._battleParamInfo.jobType == JOB_TYPE.CANNON) {
            move = 1f;
        }
        //必殺技
        if (atkType == AttackType.SKILL)
        {
            move = Mathf.Max(param.SkillDistance - 0.5f, 0);
        }
        return move;
    }

    /// <summary>
    /// 特殊移動範囲情報
    /// </summary>
    private Tuple<Vector3,Vector3> SpecialMoveInfo(bool moveIn)
    {
        Tuple<Vector3, Vector3> pos_info = null;
        if (moveIn)
        {
            // Both directions start from the grid position of this character's slot: moving in
            // goes from 5 units toward +x onto the slot, and moving out goes from the slot to 5
            // units toward -x. Item1 is the start and Item2 the destination.
            Vector2 player_pos = VsDataManager.GetPlayerPos(cb._battleParamInfo.posi);
            Vector3 pos = GroundManager.GetPosFloatGrid(player_pos.x, player_pos.y, true);
            Vector3 end_pos = pos;
            pos.x += 5f;
            pos_info = new Tuple<Vector3, Vector3>(pos, end_pos);
        }
        else
        {
            Vector2 player_pos = VsDataManager.GetPlayerPos(cb._battleParamInfo.posi);
            Vector3 pos = GroundManager.GetPosFloatGrid(player_pos.x, player_pos.y, true);
            Vector3 end_pos = pos;
            end_pos.x -= 5f;
            pos_info = new Tuple<Vector3, Vector3>(pos, end_pos);
        }

        return pos_info;
    }

    #endregion

}

/*
 * Drives turn-by-turn character actions in a PvP battle: picks who acts next, queues their attack
 * types, waits for the player or runs them automatically, then resolves counters and extra attacks
 * before asking for the next actor. The owner must call Init once, Update every frame and Dispose
 * at the end; Update runs the per-frame function held in proc, which ActionLoop and
 * SetWaitToSpecialBehavior install. Static drag-marker and auto-mode events feed target choice and
 * mode changes back in, and a finished action leads through SpecialBehavior and CheckExtraAttack
 * back to ActionLoop.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PvPCharaManager
{
    private PVPCharaHint hint = new PVPCharaHint();
    
    /// <summary>
    /// Holds the single function polled every frame by Update through Execute; ActionLoop and
    /// SetWaitToSpecialBehavior replace it, and the function clears it once its wait is over.
    /// </summary>
    private Procedure proc = new Procedure();

    /// <summary>
    /// Raised with the new actor when a normal unit starts its turn, and with null when a counter
    /// attack begins; being static, its listeners hear every instance.
    /// </summary>
    public static Action<CharaBehavior, bool> OnCharaSelect;

    /// <summary>
    /// Pending step set by SelectedCommand for non-mind commands; SelectTarget runs it once with
    /// the chosen character and then clears it, and AutoAtkStart drops it.
    /// </summary>
    private Action<CharaBehavior> actionRequest = null;

    private CharaBehavior currentChara = null;

    private PVPTurnManager turnManager = null;

    /// <summary>
    /// Set in ActionLoop only for a player actor outside auto play; the target step clears it, and
    /// SelectedCommand, SelectTarget and ShowSkillRange refuse to act while it is false.
    /// </summary>
    private bool operationWait = false;    //！ 操作待ち
    /// <summary>
    /// Blocks further commands while a mind action runs; it is reset by the callback passed as the
    /// last argument of Start, and by Reset or ActionStart.
    /// </summary>
    private bool usingMind = false;

    /// <summary>
    /// Set once the wave is cleared, either at once or when the current actor's action finishes;
    /// see CheckBattleEnd.
    /// </summary>
    private bool notFoundTargetChara = false;    //！ 見つからないキャラが存在する
    public bool NotFoundNextChara { get { return notFoundTargetChara; } }

    PvPCharaAction.AttackType selectType = PvPCharaAction.AttackType.NORMAL;
    /// <summary>
    /// Attack types still to run for the current actor, consumed from the front;
    /// PushNextCharaAction rebuilds it at the start of each turn.
    /// </summary>
    List<PvPCharaAction.AttackType> atkList = new List<PvPCharaAction.AttackType>();
    /// <summary>
    /// Queue of follow-up attackers; extraAttackType above zero makes Update call UpdateRushAttack,
    /// rushInterval spaces launches, and extraAttackCount counts launched attacks not yet finished.
    /// </summary>
    List<CharaBehavior> attackWaitChara = null;
    float rushInterval = 0f;
    int extraAttackType = -1;
    int extraAttackCount = 0;

    /// <summary>
    /// Attack type and target saved for WaitFinishCombiSkill, which runs SpecialBehavior with them
    /// once the whole combi skill has finished.
    /// </summary>
    private PvPCharaAction.AttackType m_tmpAtkType;
    private CharaBehavior m_tmpTarget;

    public CharaBehavior CurrentChara
    {
        get
        {
            return currentChara;
        }
    }


    public void Init()
    {
        this.ActionStart();
    }

    public void Update()
    {
        // Order each frame: pending rush attacks first, then the manual battleship attack check,
        // then the proc function, which may pick the next actor.
        if (extraAttackType > 0)
        {
            this.UpdateRushAttack();
        }

        this.UpdateBattleShipAttackSeaquence();

        proc.Execute();
    }

    public void Dispose()
    {
        // Removes the handlers ActionStart added to static events; without this the static
        // delegates keep referencing this instance and keep calling it after the battle.
        PVPBattleManager.OnChangeAutoModeAction -= this.OnChangeBattleMode;
        PVPDragMarker.ShowSkillRangeAction -= this.ShowSkillRange;
        PVPDragMarker.HideSkillRangeAction -= this.HideSkillRange;
        PVPDragMarker.SelectTarget -= this.SelectTarget;
    }

    public bool SelectedCommand(PvPCharaAction.AttackType atkType)
    {
        // Commands are refused for enemy actors, in either auto mode, while no input is awaited
        // and during a mind action; the false result goes back to the button callbacks.
        if (currentChara._charaParamInfo.IsEnemyChara) return false;
        if (PVPBattleManager.Inst.AutoPlay) return false;
        if (PVPBattleManager.Inst.NowTurnAutoPlay) return false;
        if (this.operationWait == false) return false;
        if (this.usingMind) return false;

        // MIND runs at once without a target and is removed from atkList so AutoAtkStart won't
        // repeat it; the other commands only arm actionRequest and show which characters can be
        // chosen.
        if (atkType == PvPCharaAction.AttackType.MIND)
        {
            this.usingMind = true;
            atkList.Remove(PvPCharaAction.AttackType.MIND);
            this.currentChara.pvpCharaAction.Start(atkType, null, null, (_cancel) => { this.usingMind = false; });
            this.ExecAbilityMindActive();
        }
        else
        {
            this.selectType = atkType;

            SeManager.PlaySE(Battle.Sound.SEBattleDef.DISPLAY_CONTAINER);
            this.hint.ShowSelectableCharaMarker(this.currentChara, atkType);

            this.actionRequest = (t) =>
                {
                    this.operationWait = false;
                    this.atkList.Remove(atkType);

                    // The combi check reads the selectType field when the target is chosen, not
                    // when the request was made; a later SelectedCommand call replaces both
                    // selectType and this request.
                    if (this.selectType == PvPCharaAction.AttackType.COMBI)
                    {
                        StartCombiSkill(atkType, t);
                    }
                    else
                    {
                        this.currentChara.pvpCharaAction.Start(atkType, t, (_) => SpecialBehavior(atkType, t));
                    }
                };
        }

        return true;
    }

    //! 連携スキル開始
    private void StartCombiSkill(PvPCharaAction.AttackType atkType_, CharaBehavior target_)
    {
        List<CharaBehavior> combiCharaList = Battle.CharaManager.CombiCharaListByCurrent();

        // An empty list starts nothing, so no finish reaches SetWaitToSpecialBehavior and the turn
        // does not move on from here.
        if (combiCharaList.Count <= 0) return;

        for (int i = 0; i < combiCharaList.Count; ++i)
        {
            // The first character in the list plays the main part and the rest play sub parts;
            // JoinCombiSkill also gets whether that character is the current actor.
            if (i == 0)
            {
                combiCharaList[i]._battleParamInfo.JoinCombiSkill(true, combiCharaList[i] == this.currentChara);
                combiCharaList[i].pvpCharaAction.StartCombiSkillMain(target_, (_) => SetWaitToSpecialBehavior(_, atkType_, target_));
            }
            else
            {
                combiCharaList[i]._battleParamInfo.JoinCombiSkill(false, combiCharaList[i] == this.currentChara);
                combiCharaList[i].pvpCharaAction.StartCombiSkillSub(target_, (_) => SetWaitToSpecialBehavior(_, atkType_, target_));
            }
        }
    }

    //! SpecialBehaviourで待つので変数に格納しておく
    private void SetWaitToSpecialBehavior(CharaBehavior own_, PvPCharaAction.AttackType atkType_, CharaBehavior target_)
    {
        //※グローバルスキル(isGetCountAttack 等)とコンバインターンの干渉によってgetCountAttackに
        //  ならない現象を防ぐためターンを抜ける処理は各キャラ毎につけておく
        if (this.currentChara == own_)
        {
            // Only the current actor's finish continues the turn; the other participants'
            // callbacks do nothing. The CheckBattleEnd result is ignored, so the combi wait below
            // is installed even after a cleared wave.
            this.CheckBattleEnd(own_);

            m_tmpAtkType = atkType_;
            m_tmpTarget = target_;
            
            // Replaces any proc function; WaitFinishCombiSkill then polls each frame until the
            // combi skill is reported finished.
            proc.Func = this.WaitFinishCombiSkill;

            return;
        }
    }

    void WaitFinishCombiSkill()
    {
        if (!Battle.CharaManager.IsFinishCombiSkill)
        {
            return;
        }
        
        // Cleared before SpecialBehavior, because SpecialBehavior may reach ActionLoop, which
        // installs a new proc function that clearing afterwards would wipe.
        proc.Func = null;
        
        SpecialBehavior(m_tmpAtkType, m_tmpTarget);
    }

    void ExecAbilityMindActive()
    {
        // Applies ability parameter 155 to the actor and 156, with an hp condition, to each other
        // active character of the same type; the search result is copied before the loop.
        this.currentChara.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(155);

        List<CharaBehavior> cCharaList = Battle.CharaManager.Search(this.currentChara._charaParamInfo.type, Battle.TagMove.Chara, Battle.TagStatus.Active).Copy();

        foreach (var cChara in cCharaList)
        {
            if (cChara != this.currentChara)
            {
                cChara.pvpCharaAction.Param.AddAbilityParam.ExecParamAdd(156, null,
                    (_param) =>
                    {
                        // With hpMax 1000 and conditionFloat 0.3, cur is 300 and the condition
                        // holds only while hp is above 300; the cast truncates, so 333.9 becomes
                        // 333.
                        int max = cChara._battleParamInfo.hpMax;
                        int cur = (int)((float)max * _param.conditionFloat);
                        return cChara._battleParamInfo.hp > cur;
                    }
                );
            }
        }
    }

    public void ResetSelectableCharaMarker()
    {
        this.hint.ShowSelectableCharaMarker(this.currentChara, this.selectType);
    }
    /// <summary>
    /// Clears the input, mind and end flags and waits for the next actor; unlike ActionStart it
    /// keeps the turn manager and adds no event handlers.
    /// </summary>
    public void Reset()
    {
        this.operationWait = false;
        this.notFoundTargetChara = false;
        this.usingMind = false;

        this.ActionLoop();
    }
    private bool ActionStart()
    {
        // A fresh turn manager per start; the static handlers added below must be removed by
        // Dispose.
        this.turnManager = new PVPTurnManager();

        this.operationWait = false;
        this.notFoundTargetChara = false;
        this.usingMind = false;

        PVPBattleManager.OnChangeAutoModeAction += this.OnChangeBattleMode;
        PVPDragMarker.ShowSkillRangeAction += this.ShowSkillRange;
        PVPDragMarker.HideSkillRangeAction += this.HideSkillRange;
        PVPDragMarker.SelectTarget += this.SelectTarget;

        // Button callbacks are assigned rather than added, so they replace any earlier handler.
        PVPInterfaceManager.Inst.OnClickAtkButton = OnBookAtk;
        PVPInterfaceManager.Inst.OnClickMindButton = OnExecMind;

        this.ActionLoop();

        return true;
    }

    private void OnChangeBattleMode(bool isAutoPlayEnable, bool playSE = true)
    {
        if (playSE)
        {
            SeManager.PlaySE(SECommonDef.BUTTON_OK);
        }

        // Switching to auto while input is awaited hands the turn to the automatic path: a
        // battleship attack when its side's auto condition holds, otherwise AutoAtkStart without a
        // target; with no actor yet it restarts ActionLoop. A running or reserved battleship
        // attack leaves the turn alone.
        if (isAutoPlayEnable)
        {
            this.hint.ShowLockableChara();
            if (this.operationWait)
            {
                if (this.currentChara != null)
                {
                    if (PVPPlayerBattleShipAttackManager.IsExec() || PVPPlayerBattleShipAttackManager.IsAttackActionReserve()) return;
                    if (PVPEnemyBattleShipAttackManager.IsExec() || PVPEnemyBattleShipAttackManager.IsAttackActionReserve()) return;

                    if (currentChara._charaParamInfo.IsPlayerChara && PVPPlayerBattleShipAttackManager.Inst != null && PVPPlayerBattleShipAttackManager.Inst.AutoCondition())
                    {
                        PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);
                        SetShowBattleShipAttacker(currentChara, ShowBattleShipAttackerEnd, BattleShipNextActcion);
                    }
                    else if (currentChara._charaParamInfo.IsEnemyChara && PVPEnemyBattleShipAttackManager.Inst != null && PVPEnemyBattleShipAttackManager.Inst.AutoCondition())
                    {
                        PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);
                        SetShowEnemyBattleShipAttacker(currentChara, ShowBattleShipAttackerEnd, BattleShipNextActcion);
                    }
                    else
                    {
                        this.AutoAtkStart();
                    }
                }
                else
                {
                    this.ActionLoop();
                }
            }
        }
        else
        {
            // Switching to manual hides the lock markers and releases any locked target.
            this.hint.HideLockableCharaMarker();
            this.hint.UnlockCharaExec();
        }
    }

    bool OnBookAtk(PVPInterfaceView.AtkButtonInfo.ButtonType btnType)
    {
        // NO_SKILL and the combi normal button both map to a normal attack; unlisted button types
        // do nothing and return false.
        if (btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.NORMAL ||
            btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.NORMAL_OMEGA ||
            btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_NORMAL ||
            btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.NO_SKILL)
        {
            return this.SelectedCommand(PvPCharaAction.AttackType.NORMAL);
        }
        else if (btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.SKILL ||
                 btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_SKILL ||
                 btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.SKILL_OMEGA)
        {
            return this.SelectedCommand(PvPCharaAction.AttackType.SKILL);
        }
        else if (btnType == PVPInterfaceView.AtkButtonInfo.ButtonType.COMBI_CROSS)
        {
            return this.SelectedCommand(PvPCharaAction.AttackType.COMBI);
        }
        return false;
    }

    bool OnExecMind(PVPInterfaceView.MindButtonInfo.ButtonType mindType)
    {
        if (this.SelectedCommand(PvPCharaAction.AttackType.MIND))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true once the wave is cleared, which stops ActionLoop from picking another actor.
    /// For a guardian, help attacker, battleship attacker or defeated character the end flag is set
    /// at once; a living character sets it when its current action finishes, replacing any
    /// ActionFinished callback. A null argument means the current actor.
    /// </summary>
    bool CheckBattleEnd(CharaBehavior cb = null)
    {
        if (PVPWaveManager.Inst.WaveClear)
        {
            if (cb == null) cb = currentChara;

            if (cb._charaParamInfo.isGuardian || cb._charaParamInfo.isHelpAttacker || cb._charaParamInfo.isBattleShipAttacker)
            {
                this.notFoundTargetChara = true;
            }
            else if (cb._battleParamInfo.hp > 0)
            {
                cb.pvpCharaAction.ActionFinished = (_) => this.notFoundTargetChara = true;
            }
            else
            {
                this.notFoundTargetChara = true;
            }

            if(PVPBattleManager.Inst != null)
            {
                PVPBattleManager.Inst.NowTurnAutoPlayClear = false;
            }

            return true;
        }
        return false;
    }
    private void ActionLoop(CharaBehavior cb = null)
    {
        if (this.CheckBattleEnd(cb))
        {
            return;
        }

        // Asks the turn manager each frame for the next actor and does nothing until one comes
        // back, then clears itself and starts that turn. Guardian and help-attacker turns are
        // played by their managers, which call ActionLoop again when done.
        proc.Func = () =>
        {
            var chara = this.turnManager.Update();
            if (chara == null)
            {
                return;
            }

            proc.Func = null;

            if (currentChara != null) PVPDebugLog.Log(currentChara.CharaName + " : 行動終了-------------------------------------- ");
            if (PVPBattleManager.Inst != null)
            {
                PVPBattleManager.Inst.NowTurnAutoPlayClear = false;
            }
            this.currentChara = chara;
            if (currentChara._charaParamInfo.isGuardian)
            {
                PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);
                PVPDebugLog.Log("\n" + currentChara.CharaName + " : ガーディアンユニット行動開始-------------------------------------- ");
                Battle.CharaManager.SelectChara(null);
                PVPEnemyManager.Inst.ShowGuardinTime(this.ActionLoop);
            }
            else if (currentChara._charaParamInfo.isHelpAttacker)
            {
                PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);
                Battle.CharaManager.SelectChara(null);
                PVPPlayerManager.Inst.ShowHelpAttacker(this.ActionLoop);
            }
            else
            {
                PVPDebugLog.Log("\n" + currentChara.CharaName + " : ユニット行動開始-------------------------------------- ");
                this.selectType = PvPCharaAction.AttackType.NORMAL;

                var isParalyze = this.currentChara.pvpCharaAction.ReadyAction();

                if(OnCharaSelect != null)
                {
                    OnCharaSelect(currentChara, true);
                }
                
                // A true result from ReadyAction skips this actor and waits for the next one.
                if (isParalyze)
                {
                    this.ActionLoop();
                }
                else if (this.currentChara.pvpCharaAction.StatusEffect.IsParalyzed)   // マヒ時間は残したままターンを進める
                {
                    this.currentChara.pvpCharaAction.Param.Turn++;
                    this.ActionLoop();
                }
                else
                {
                    // Fills atkList before anything can consume it, and selects the actor on
                    // screen.
                    this.PushNextCharaAction(this.currentChara);
                    Battle.CharaManager.SelectChara(this.currentChara);

                    // Input is awaited only for a player actor outside auto play; enemy and auto
                    // turns run without waiting.
                    this.operationWait = (PVPBattleManager.Inst.AutoPlay == false) && this.currentChara._charaParamInfo.IsPlayerChara;

                    if(currentChara._charaParamInfo.IsPlayerChara)
                    {
                        // Each actor's turn advances its own side's battleship charge by one and
                        // refreshes the remaining-turn display; the attack button ends up enabled
                        // only for a manual player turn.
                        if (PVPPlayerBattleShipAttackManager.Inst != null && PVPPlayerBattleShipAttackManager.Inst.Chara != null && PVPPlayerBattleShipAttackManager.Inst.Chara._battleShipData != null)
                        {
                            PVPPlayerBattleShipAttackManager.Inst.Chara._battleShipData.ChargeTurn++;
                            PVPInterfaceManager.Inst.SetRemainTurn(PVPPlayerBattleShipAttackManager.Inst.Chara._battleShipData.RemainChargeTurn(true));
                        }
                        PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(true);
                    }
                    if (currentChara._charaParamInfo.IsEnemyChara)
                    {
                        if (PVPEnemyBattleShipAttackManager.Inst != null && PVPEnemyBattleShipAttackManager.Inst.Chara != null && PVPEnemyBattleShipAttackManager.Inst.Chara._battleShipData != null)
                        {
                            PVPEnemyBattleShipAttackManager.Inst.Chara._battleShipData.ChargeTurn++;
                            PVPInterfaceManager.Inst.SetEnemyRemainTurn(PVPEnemyBattleShipAttackManager.Inst.Chara._battleShipData.RemainChargeTurn(false));
                        }
                        PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);
                    }

                    if (this.operationWait == false)
                    {
                        PVPInterfaceManager.Inst.BattleShipAttackBtnEnable(false);

                        if (currentChara._charaParamInfo.IsPlayerChara && PVPPlayerBattleShipAttackManager.Inst != null && PVPPlayerBattleShipAttackManager.Inst.AutoCondition())
                        {
                            SetShowBattleShipAttacker(currentChara, ShowBattleShipAttackerEnd, BattleShipNextActcion);
                        }
                        else if (currentChara._charaParamInfo.IsEnemyChara && PVPEnemyBattleShipAttackManager.Inst != null && PVPEnemyBattleShipAttackManager.Inst.AutoCondition())
                        {
                            SetShowEnemyBattleShipAttacker(currentChara, ShowBattleShipAttackerEnd, BattleShipNextActcion);
                        }
                        else
                        {
                            // Player actors aim at the hint's locked character; enemy actors pass
                            // no target.
                            this.AutoAtkStart(currentChara._charaParamInfo.IsPlayerChara ? this.hint.LockChara : null);
                        }
                    }
                    else
                    {
                        this.hint.UnlockCharaExec();

                        // A manual turn starts with the normal attack already armed, so choosing a
                        // target attacks without pressing a button first.
                        this.SelectedCommand(PvPCharaAction.AttackType.NORMAL);
                    }
                }
            }
        };
    }
    
    public void AutoAtkStart(CharaBehavior target = null)
    {
        // An empty queue does nothing, leaving the turn where it is.
        if (atkList == null || atkList.Count == 0)
        {
            return;
        }

        this.actionRequest = null;

        var atkType = atkList[0];
        atkList.Remove(atkType);

        if (atkType == PvPCharaAction.AttackType.MIND)
        {
            PVPInterfaceManager.Inst.UpdateMindButtonState();

            this.currentChara.pvpCharaAction.Start(PvPCharaAction.AttackType.MIND, null, null,
                (_) =>
                {
                    // After the mind action's callback the queue is rebuilt with one attack type
                    // and AutoAtkStart runs again with the same target, so a mind skill is
                    // followed by the actor's attack.
                    this.atkList.Clear();
                    this.atkListAddAttack(this.currentChara);

                    this.AutoAtkStart(target);
                }
            );
            this.ExecAbilityMindActive();
        }
        else if (atkType == PvPCharaAction.AttackType.COMBI)
        {
            // COMBI uses the same path as a manual choice; its finish reaches SpecialBehavior
            // through SetWaitToSpecialBehavior.
            this.StartCombiSkill(atkType, target);
        }
        else
        {
            this.currentChara.pvpCharaAction.Start(atkType, target, (_) => this.SpecialBehavior(atkType, target));
        }
    }

    void PushNextCharaAction(CharaBehavior nextChara)
    {
        if (atkList.Count > 0) atkList.Clear();

        // The queue becomes MIND first when allowed, then one attack type; for example a
        // mind-ready actor with a usable skill gets MIND, SKILL.
        if (PVPActivatedMindSkill.ExecMindSkill(nextChara) == true)
        {
            atkList.Add(PvPCharaAction.AttackType.MIND);
        }
        this.atkListAddAttack(nextChara);
    }

    void atkListAddAttack(CharaBehavior nextChara)
    {
        bool bStatusUp = nextChara.pvpCharaAction.MotionEvent.StatusUpActive;
        int skillId = nextChara._battleParamInfo.skill.id;
        if (skillId == 19 ||
            skillId == 21)
        {
            //攻撃アップ(40%)スキルの連携スキルを使うキャラは、バリアと同じ様に最初にスキルの詠唱が行われるため
            //攻撃バフを受けている状態になってしまうが、バフ入る前に攻撃を行うので除外しておく
            bStatusUp = false;
        }

        // A usable skill is queued as COMBI when the combi skill applies, else SKILL; an active
        // barrier or status-up motion falls back to NORMAL.
        if (nextChara._charaParamInfo.CanExecSkill && !nextChara.pvpCharaAction.MotionEvent.BarrierActive && !bStatusUp)
        {
            if (nextChara._battleParamInfo.IsExecCombiSkill())
            {
                atkList.Add(PvPCharaAction.AttackType.COMBI);
            }
            else
            {
                atkList.Add(PvPCharaAction.AttackType.SKILL);
            }
        }
        else
        {
            atkList.Add(PvPCharaAction.AttackType.NORMAL);
        }
    }

    bool SelectTarget(CharaBehavior cb)
    {
        // Returns false outside the battle sequence and while a player battleship attack runs or
        // is reserved; in auto play a choice only changes the locked target and still returns
        // false.
        if (PVPBattleManager.Inst.IsBattleSequence == false)
        {
            return false;
        }
        if (PVPPlayerBattleShipAttackManager.IsExec() || PVPPlayerBattleShipAttackManager.IsAttackActionReserve())
        {
            return false;
        }
        if (PVPBattleManager.Inst.AutoPlay)
        {
            if (this.hint.IsLockableChara(cb) == false)
            {
                return false;
            }

            if (this.hint.LockCharaExec(cb) == false)
            {
                this.hint.UnlockCharaExec();
            }
        }
        else
        {
            // In manual play the choice must be selectable while input is awaited; the marker is
            // hidden before the request runs, and the request is cleared so it runs once.
            if (this.hint.IsSelectableChara(cb) == false)
            {
                return false;
            }
            if (this.operationWait == false)
            {
                return false;
            }

            this.operationWait = true;

            if (this.actionRequest != null)
            {
                this.hint.HideSelectableCharaMarker();
                
                this.actionRequest.Invoke(cb);
                this.actionRequest = null;
                return true;
            }
        }
        return false;
    }

    bool ShowSkillRange(CharaBehavior target)
    {
        // Range previews appear only in manual play while input is awaited for an actor, using the
        // last chosen command type.
        if (PVPBattleManager.Inst.AutoPlay)
        {
            return false;
        }
        if(this.currentChara == null)
        {
            return false;
        }
        if (!this.operationWait)
        {
            return false;
        }

        return this.hint.ShowSkillRange(this.currentChara, target, this.selectType);
    }

    void HideSkillRange()
    {
        this.hint.HideSkillRange();
    }

    void SpecialBehavior(PvPCharaAction.AttackType atkType, CharaBehavior target)
    {
        switch(atkType)
        {
            case PvPCharaAction.AttackType.NORMAL:
            case PvPCharaAction.AttackType.SKILL:
            case PvPCharaAction.AttackType.COMBI:
                var targetChara = currentChara.pvpCharaAction.Target;
                bool turnEnd = false;
                bool attackCounter = false;
                // A status-up skill leaves turnEnd and attackCounter false, so it skips counter
                // and extra-attack checks and goes straight to ActionLoop.
                if(atkType == PvPCharaAction.AttackType.SKILL && PVPContext.isStatusUpSkill(this.currentChara._battleParamInfo.skill.id))
                {
                    //! 攻撃力UPスキルなのでターン終わらせない
                }
                else
                {
                    turnEnd = true;
                    // A counter needs an uncleared wave and a living, different, unparalyzed
                    // target whose counter is not broken, no counter-void from the attacker's
                    // skill, ability, mind or critical hit, and a target that passes its own
                    // counter check.
                    if (!PVPWaveManager.Inst.WaveClear
                            && targetChara != null
                            && targetChara != currentChara
                            && targetChara._battleParamInfo.hp > 0
                            && !targetChara.pvpCharaAction.StatusEffect.IsParalyzed //!＜＜パラライズ状態ではないユニットの場合、カウンター攻撃する
                            && !targetChara.pvpCharaAction.Param.AddSkillParam.CounterBreak()
                            && !currentChara.pvpCharaAction.Param.AddSkillParam.GetCounterAttackVoid()
                            //!＜＜攻撃先のユニットが反撃無効になる
                            && !currentChara.pvpCharaAction.Param.CounterAttackVoidAbility((atkType == PvPCharaAction.AttackType.SKILL || atkType == PvPCharaAction.AttackType.COMBI), 
                                                                                           currentChara.pvpCharaAction.Param.AtkInfo.IsCritical)
                            //!＜＜スキル自体に反撃無効効果がある
                            && !((atkType == PvPCharaAction.AttackType.SKILL || atkType == PvPCharaAction.AttackType.COMBI) && this.currentChara._battleParamInfo.skill.counterAttackVoid)
                            //!＜＜通常攻撃に反撃無効の焦点効果
                            && !currentChara.pvpCharaAction.Param.AddMindParam.CounterAttackVoid()
                            //!＜＜焦点ユニットが反撃を行えない状態
                            && targetChara.pvpCharaAction.Param.AddAbilityParam.CheckCounterAttack())
                            //!＜＜カウンターアタック
                    {
                        attackCounter = true;
                    }
                }

                if(attackCounter)
                {
                    // One turn entry is added for the attacker, then the target answers with a
                    // normal counter attack whose finish goes to CheckExtraAttack; selection is
                    // cleared and listeners get null.
                    PVPTurnManager.Inst.AddTurn(this.currentChara, null, 1);

                    targetChara.pvpCharaAction.Start(PvPCharaAction.AttackType.NORMAL, currentChara, this.CheckExtraAttack, null, isCounterAction: true);

                    Battle.CharaManager.SelectChara(null);

                    if(OnCharaSelect != null)
                    {
                        OnCharaSelect(null, true);
                    }

                    PVPInterfaceManager.Inst.UpdateHit(targetChara);
                }
                else if (turnEnd && this.currentChara != null && targetChara != null && targetChara.IsAlive())
                {
                    this.CheckExtraAttack(this.currentChara);
                }
                else
                {
                    this.ActionLoop();
                }
                break;

            default:
                this.ActionLoop();
                break;
        }
    }

    void CheckExtraAttack(CharaBehavior cb)
    {
        extraAttackCount = 0;
        // A counter attacker gets no extra attacks. GetExtraAttackList also fills extraAttackType
        // by ref; a null or empty list resets it to -1 so Update stops rushing, and the turn moves
        // on.
        attackWaitChara = (cb.pvpCharaAction.IsCounterAttack) ? null : cb.pvpCharaAction.Param.AddAbilityParam.GetExtraAttackList(ref extraAttackType);

        if (attackWaitChara == null || attackWaitChara.Count == 0)
        {
            extraAttackType = -1;
            ActionLoop();
            return;
        }

        this.ExecExtraAttack(cb);
    }

    void ExecExtraAttack(CharaBehavior cb)
    {
        Action<CharaBehavior> finishedCallback = (x) =>
            {   //! ターン終了
                // Each launched extra attack decrements the count when it finishes; ActionLoop
                // runs only when the count falls back to zero, and later finishes are ignored.
                if (extraAttackCount <= 0)
                {
                    return;
                }

                extraAttackCount--;
                if (extraAttackCount == 0)
                {
                    attackWaitChara = null;
                    extraAttackType = -1;
                    ActionLoop(x);
                }
            };

        if (this.currentChara == null)
        {
            return;
        }

        var target = this.currentChara.pvpCharaAction.Target;
        // Extra attacks stop once the actor's target is dead; each launch adds a turn entry, takes
        // the front of the queue and restarts the 0.3 s gap counted down by UpdateRushAttack.
        if (target != null && target.IsAlive() && attackWaitChara != null && attackWaitChara.Count > 0)
        {
            PVPTurnManager.Inst.AddTurn(this.currentChara, null, 1);

            var extraAttacker = attackWaitChara[0];
            attackWaitChara.Remove(extraAttacker);

            extraAttackCount++;

            extraAttacker.pvpCharaAction.Start(PvPCharaAction.AttackType.NORMAL, target, finishedCallback, isExtraAttack: true);
            rushInterval = 0.3f;
        }
    }

    void UpdateRushAttack()
    {
        if (attackWaitChara != null && attackWaitChara.Count > 0)
        {
            // Launches the next queued attacker once rushInterval drops below zero; at 60 frames
            // per second about 18 frames pass between launches.
            rushInterval -= Time.deltaTime;
            if (rushInterval < 0f)
            {
                ExecExtraAttack(attackWaitChara[0]);
            }
        }
    }

    void UpdateBattleShipAttackSeaquence()
    {
        // Each frame in manual play outside battle tutorials, offers the player battleship attack
        // while a living actor other than the ship is idle and the attack is enabled; no follow-up
        // is passed, so its end starts no attack.
        if (PVPPlayerBattleShipAttackManager.Inst == null) return;
        if (PVPPlayerBattleShipAttackManager.Inst.Chara == null) return;
        if (Tutorial.TutorialManager.IsBattleTutorial) return;
        if (PVPBattleManager.Inst.AutoPlay) return;
        if (CurrentChara == null) return;
        if (PVPPlayerBattleShipAttackManager.Inst.Chara == CurrentChara) return;
        if (!CurrentChara.IsAlive()) return;
        if (CurrentChara.IsAnyActionExec()) return;
        if (PVPPlayerBattleShipAttackManager.IsExec()) return;
        if (!PVPPlayerBattleShipAttackManager.Inst.IsAttackActionEnable) return;
        
        SetShowBattleShipAttacker(CurrentChara, ShowBattleShipAttackerEnd);
    }

    System.Action<CharaBehavior> battleShipNextAction;
    void SetShowBattleShipAttacker(CharaBehavior _activeSelectedChara, System.Action<CharaBehavior> endAction, System.Action<CharaBehavior> endNextAction = null)
    {
        // Stores a one-shot follow-up for ShowBattleShipAttackerEnd, replacing one still pending.
        battleShipNextAction = endNextAction;
        PVPPlayerManager.Inst.ShowBattleShipAttacker(_activeSelectedChara, endAction);
    }

    void SetShowEnemyBattleShipAttacker(CharaBehavior _activeSelectedChara, System.Action<CharaBehavior> endAction, System.Action<CharaBehavior> endNextAction = null)
    {
        battleShipNextAction = endNextAction;
        PVPEnemyManager.Inst.ShowBattleShipAttacker(_activeSelectedChara, endAction);
    }

    void ShowBattleShipAttackerEnd(CharaBehavior cb)
    {
        // The stored follow-up runs once and is cleared; with none, auto play still resumes the
        // actor's attack, and a cleared wave then sets the end flag.
        if (battleShipNextAction != null)
        {
            battleShipNextAction(cb);
            battleShipNextAction = null;
        }
        else if (PVPBattleManager.Inst.AutoPlay && currentChara != null)
        {
            BattleShipNextActcion();
        }
        else
        {
            if (PVPBattleManager.Inst != null)
            {
                PVPBattleManager.Inst.NowTurnAutoPlayClear = false;
            }
        }

        if (PVPWaveManager.Inst.WaveClear)
        {
            this.notFoundTargetChara = true;
            return;
        }
    }

    void BattleShipNextActcion(CharaBehavior cb = null)
    {
        // Resumes the actor's queued attacks after a battleship attack, aiming player actors at
        // the locked character.
        this.AutoAtkStart((currentChara._charaParamInfo.IsPlayerChara) ? this.hint.LockChara : null);
    }
}

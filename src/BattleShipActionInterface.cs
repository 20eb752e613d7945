/*
 * Connects a ShipHangerView's battleship attack button to a CharaBehavior's battleship data. A
 * press installs a per-frame function on a Procedure that Update runs. Holding the button longer
 * than the view's BattleShiptAttackPressTimeMax while it is enabled raises the attack flag;
 * releasing or hovering off cancels the press. The other methods decide from the battleship data,
 * battle rule and character parameters whether the button is shown or enabled, and they forward
 * turn label and icon calls to the view. Presses do nothing until cb is set through
 * LoadShowBattleShipAttackIcon or SetBattleShipCharaBehavior.
 */
using System;
using UnityEngine;

public class BattleShipActionInterface
{
    private CharaBehavior cb;
    /// <summary>
    /// Runs the hold-to-fire routine each Update. A null Func means no press is being tracked.
    /// </summary>
    private Procedure battleShiptAttackPressProc;
    private float battleShiptAttackPressTimeCount;
    private bool battleShiptAttackBackUpPush;
    private ShipHangerView view;

    public BattleShipActionInterface(ShipHangerView _view)
    {
        view = _view;
        battleShiptAttackPressProc = new Procedure();

        if (view.BattleShipAttackBtn != null)
        {
            view.AttackBtnOnPress(delegate(GameObject go, bool state)
            {
                // Presses are ignored until a character with battleship data has been assigned.
                if (cb == null || cb._battleShipData == null)
                {
                    return;
                }
                else if (state)
                {
                    SetExec();

                    battleShiptAttackPressTimeCount = 0.0f;

                    // Runs every frame while held. Example: with a maximum of 0.5 s, the first
                    // frame whose accumulated delta exceeds 0.5 either fires or cancels. Both
                    // paths null Func, since SetExecBattleShipAttackFlag clears it too, so the
                    // routine fires at most once per press.
                    battleShiptAttackPressProc.Func = delegate {
                        SetExec();

                        this.battleShiptAttackPressTimeCount += Time.deltaTime;

                        if (this.battleShiptAttackPressTimeCount > this.view.BattleShiptAttackPressTimeMax)
                        {
                            if (this.view.IsAttackBtnEnable())
                            {
                                this.SetExecBattleShipAttackFlag();
                            }
                            else
                            {
                                ClearExec();
                                this.battleShiptAttackPressTimeCount = 0.0f;
                                this.battleShiptAttackPressProc.Func = null;
                            }
                        }
                    };
                }
                else
                {
                    ClearExec();
                    this.battleShiptAttackPressTimeCount = 0.0f;
                    this.battleShiptAttackPressProc.Func = null;
                }
            });

			view.AttackBtnOnHover(delegate(GameObject go, bool state)
			{
				if (cb == null || cb._battleShipData == null)
				{
					return;
				}
				else if (!state && this.battleShiptAttackPressProc.Func != null)
                {
                    ClearExec();
                    this.battleShiptAttackPressTimeCount = 0.0f;
                    this.battleShiptAttackPressProc.Func = null;
                }
			});

            // cb is still null at construction, so this takes the early branch and hides the
            // button.
            ShowBattleShipAttackBtn(false);
        }
    }

    public void Update()
    {
        battleShiptAttackPressProc.Execute();
    }

    /// <summary>
    /// The button is hidden whenever there is no battleship data or AttackMax is 0 or less.
    /// Otherwise it is forced hidden outside PVP unless IsPlayerShipRule holds, or when the
    /// character is not a battleship attacker. Once IsMax is true, the button plays its disappear
    /// fade whatever _isActive is.
    /// </summary>
    public void ShowBattleShipAttackBtn(bool _isActive)
    {
        if (cb == null || cb._battleShipData == null ||
            cb._battleShipData.AttackMax <= 0)
        {
            _isActive = false;
            if (view != null)
            {
                view.AttackBtnActive(_isActive);
            }
            return;
        }

        if(BattleDataManager.battle != null && BattleDataManager.battle.rule != null)
        {
            if(!BattleDataManager.battle.rule.isPVP &&
               !BattleDataManager.battle.rule.IsPlayerShipRule())
            {
                _isActive = false;
            }
        }

        if(cb != null && cb._charaParamInfo != null &&
           !cb._charaParamInfo.isBattleShipAttacker)
        {
            _isActive = false;
        }

        if (cb._battleShipData != null && cb._battleShipData.IsMax)
        {
            view.AttackBtnDisappear();
        }
        else
        {
            view.AttackBtnActive(_isActive);
        }
    }

    public void LoadShowBattleShipAttackIcon(int bid, CharaBehavior _cb)
    {
        cb = _cb;
        view.LoadShowBattleShipAttackIcon(bid);
    }

    public void SetBattleShipCharaBehavior(CharaBehavior _cb)
    {
        cb = _cb;
    }

    public void LoadEnemyShowBattleShipAttackIcon(int bid)
    {
        view.LoadEnemyShowBattleShipAttackIcon(bid);
    }

    /// <summary>
    /// Does nothing unless the character is a battleship attacker with data. In PVP, a player
    /// character whose turn condition is not met gets the wait look instead. Every path that
    /// reaches the view also cancels any tracked press.
    /// </summary>
    public void BattleShipAttackBtnEnable(bool _enable)
    {
        if (cb == null || cb._battleShipData == null)
        {
            return;
        }

        if(cb._charaParamInfo == null || !cb._charaParamInfo.isBattleShipAttacker)
        {
            return;
        }

        if (cb._battleShipData.IsMax)
        {
            _enable = false;
        }

        if(BattleDataManager.battle.rule != null && BattleDataManager.battle.rule.isPVP)
        {
            if (cb._battleShipData.IsTurnCondition(cb._charaParamInfo.IsPlayerChara) == false &&
                cb._charaParamInfo.IsPlayerChara == true)
            {
                view.AttackBtnWait();
                battleShiptAttackPressTimeCount = 0.0f;
                battleShiptAttackPressProc.Func = null;
                return;
            }
        }

        view.AttackBtnEnable(_enable);
        battleShiptAttackPressTimeCount = 0.0f;
        battleShiptAttackPressProc.Func = null;
    }

    public void SetExecBattleShipAttackFlag()
    {
        if (cb == null || cb._battleShipData == null)
        {
            return;
        }

        // Returns early when the action is already enabled, so repeated hold completions do not
        // replay the click animation.
        if(cb._battleShipData.IsAttackActionEnable)
        {
            return;
        }

        cb._battleShipData.AttackActionEnable();
        view.AttackBtnClickAnim();
        BattleShipAttackBtnEnable(false);
        battleShiptAttackPressTimeCount = 0.0f;
        battleShiptAttackPressProc.Func = null;
    }

    /// <summary>
    /// Hides the button and remembers that it did; PopHideSetExecBattleShipAttackFlag decides
    /// whether to show it again.
    /// </summary>
    public void PushHideSetExecBattleShipAttackFlag()
    {
        battleShiptAttackBackUpPush = true;
        ShowBattleShipAttackBtn(false);
    }

    public void PopHideSetExecBattleShipAttackFlag()
    {
        // The remembered flag is cleared before the PVP checks, so a Pop skipped because a skill
        // action is running is not retried later.
        if (battleShiptAttackBackUpPush)
        {
            battleShiptAttackBackUpPush = false;
            if(BattleDataManager.battle.rule != null && BattleDataManager.battle.rule.isPVP)
            {
                if(cb != null && cb.IsSkillActionExecForBattleShipAction())
                {
                    return;
                }

                if(Battle.CharaManager.IsCharaSelected && Battle.CharaManager.Current.IsSkillActionExecForBattleShipAction())
                {
                    return;
                }
            }
            ShowBattleShipAttackBtn(true);
        }
    }

    public void WaitTurnActive(bool active)
    {
        view.TurnLabelActive(active);
    }

    public void SetWaitTurn(int turn)
    {
        view.SetWaitTurn(turn);
    }

    public void EnemyWaitTurnActive(bool active)
    {
        view.EnemyTurnLabelActive(active);
    }

    public void SetEnemyWaitTurn(int turn)
    {
        view.SetEnemyWaitTurn(turn);
    }

    public void SetActiveIcon(bool active)
    {
        view.SetActiveIcon(active);
    }

    public static void InitExec()
    {
        ClearExec();
    }

    /// <summary>
    /// Called on every frame of a hold, keeping the DragMarker flag set until ClearExec.
    /// </summary>
    private static void SetExec()
    {
        if(DragMarker.Instance != null)
        {
            DragMarker.Instance.SetBattleShipActionBtnFlag(true);
        }
    }

    private static void ClearExec()
    {
        if(DragMarker.Instance != null)
        {
            DragMarker.Instance.SetBattleShipActionBtnFlag(false);
        }
    }
}

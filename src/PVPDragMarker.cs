/*
 * Handles touch input on enemy characters during PvP. A long press shows an enemy's skill range,
 * and a drag after that moves the display to whichever enemy is under the finger. Lifting the
 * finger hides the range and passes the enemy under it to SelectTarget. Drawing the range and
 * applying the selection are done through the three static delegates. Input is ignored while the
 * game is paused or while the player battleship attack is running or reserved.
 */
using Battle;
using System;
using UnityEngine;

public class PVPDragMarker : DragMarkerCommon
{
    //以下２つ。スキル範囲の表示と非表示
    public static Func<CharaBehavior, bool> ShowSkillRangeAction = null;
    public static Action HideSkillRangeAction = null;
    /// <summary>
    /// Tap によるターゲット選択
    /// </summary>
    public static Func<CharaBehavior, bool> SelectTarget = null;

    static PVPDragMarker inst;

    /// <summary>
    /// ターゲットキャラ
    /// </summary>
    CharaBehavior lockChara;
    /// <summary>
    /// スキル範囲表示中フラグ
    /// </summary>
    bool showSkillRangeFlag;

    public static PVPDragMarker Inst
    {
        get { return inst; }
    }

    protected override void Awake()
    {
        base.Awake();
        // The first instance to wake becomes Inst, and OnDestroy sets it back to null.
        if (inst == null)
        {
            inst = this;
        }
    }

    protected override void Start()
    {
        base.Start();
        // Unity calls OnEnable before Start, so the gesture handlers are subscribed first. Turning
        // enabled off outside PvP runs OnDisable, which removes them again.
        this.enabled = BattleDataManager.battle.rule.isPVP;
    }
    protected override void Update()
    {
        base.Update();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        inst = null;
    }

    private void OnEnable()
    {
        FingerGestures.OnLongPress += PVPShowSkillRangePress;
        FingerGestures.OnFingerMove += PVPShowSkillRangeMove;
        FingerGestures.OnFingerUp += PVPSelectTargetChara;
    }
    private void OnDisable()
    {
        FingerGestures.OnLongPress -= PVPShowSkillRangePress;
        FingerGestures.OnFingerMove -= PVPShowSkillRangeMove;
        FingerGestures.OnFingerUp -= PVPSelectTargetChara;
    }
    
    private void PVPShowSkillRangePress(Vector2 fingerPos)
    {
        if (PVPBattleManager.Inst.GamePause) return;
        // プレイヤー攻撃行動中は無反応
        if (PVPPlayerBattleShipAttackManager.IsExec() || PVPPlayerBattleShipAttackManager.IsAttackActionReserve()) return;

        // 指の位置にいる敵キャラを取得
        var targetChara = GetFingerPosChara(fingerPos, eCharaType.ENEMY,true);
        // Pressing the enemy that is already locked does nothing, so dragging over the same enemy
        // does not redraw the range. If ShowSkillRangeAction is unset or returns false, the lock
        // is dropped and the range hidden.
        if (targetChara != null && lockChara != targetChara)
        {
            // スキル範囲表示
            if (ShowSkillRangeAction != null && ShowSkillRangeAction(targetChara))
            {
                lockChara = targetChara;
                showSkillRangeFlag = true;
            }
            else
            {
                lockChara = null;
                if (HideSkillRangeAction != null)
                {
                    HideSkillRangeAction();
                }
            }
        }
        else if (targetChara == null)
        {
            // showSkillRangeFlag stays set here. Later finger moves keep re-checking and show the
            // range again once the finger reaches an enemy.
            lockChara = null;
            if (HideSkillRangeAction != null)
            {
                HideSkillRangeAction();
            }
        }
    }

    private void PVPShowSkillRangeMove(int fingerIndex, Vector2 fingerPos)
    {
        // 範囲表示中でなければ何もしない
        if (!showSkillRangeFlag) return;
        PVPShowSkillRangePress(fingerPos);
    }

    // ターゲット選択
    private void PVPSelectTargetChara(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
    {
        if (PVPBattleManager.Inst.GamePause) return;
        // プレイヤー攻撃行動中は無反応
        if (PVPPlayerBattleShipAttackManager.IsExec() || PVPPlayerBattleShipAttackManager.IsAttackActionReserve()) return;
        // The reset comes before the lookup, so the range is hidden whether or not a target is
        // picked. The value SelectTarget returns is not used.
        showSkillRangeFlag = false;
        lockChara = null;
        if (HideSkillRangeAction != null)
        {
            HideSkillRangeAction();
        }

        var targetChara = GetFingerPosChara(fingerPos, eCharaType.ENEMY,false);
        // ターゲットキャラの選定
        if (targetChara != null && SelectTarget != null)
        {
            SelectTarget(targetChara);
        }
    }
}

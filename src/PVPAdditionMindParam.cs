using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mind (support) effects on a unit in a PvP battle: each one given by a unit's mind, with the
/// mind's figures, lasting the mind's activeTime in this unit's turns. Effects given by a unit of
/// the same side are buffs, those of the other side debuffs.
/// </summary>
public class PVPAdditionMindParam
{
    /// <summary>
    /// One mind's effect on the unit: the support data that CharaStatus shows, plus the PvP move
    /// speed.
    /// </summary>
    public class PVPSupportData : CharaStatus.SupportData
    {
        public float moveSpeedVal;
        public MindParam mind;
        public int turn;
    }

    private CharaBehavior cb;

    private List<PVPSupportData> supportList = new List<PVPSupportData>();

    public PVPAdditionMindParam(CharaBehavior cb)
    {
        this.cb = cb;
    }

    /// <summary>
    /// Puts the supporting unit's mind on this unit and shows its effects; it replaces the same
    /// unit's mind given before.
    /// </summary>
    public void SetMindBuff(CharaBehavior supportChara)
    {
        if (supportChara == null || supportChara._battleParamInfo == null || supportChara._battleParamInfo.mind == null)
        {
            return;
        }
        MindParam mind = supportChara._battleParamInfo.mind;
        supportList.RemoveAll(t => t._supportChara == supportChara);

        PVPSupportData data = new PVPSupportData();
        data.init();
        data._atkLengthUpVal = mind.atkLengthUpVal;
        data._moveSpeedVal = mind.moveSpeedVal;
        data._criticalUpVal = mind.criticalUpVal;
        data._atkUpPer = mind.atkUpPer;
        data._defUpPer = mind.defUpPer;
        data._defDamagePer = mind.defDamagePer;
        data._atkDamagePer = mind.atkDamagePer;
        data._atkSpeedVal = mind.atkSpeedVal;
        data._paralyzeResistRate = mind.paralyzeResistRate;
        data._poisonResistRate = mind.poisonResistRate;
        data._sparkResistRate = mind.sparkResistRate;
        data._blindResistRate = mind.blindResistRate;
        data._slowResistRate = mind.slowResistRate;
        data._skillBanResistRate = mind.skillBanResistRate;
        data._mindBanResistRate = mind.mindBanResistRate;
        data._allResistRate = mind.allResistRate;
        data._hitUpVal = mind.hitUpVal;
        data._avoidUpVal = mind.avoidUpVal;
        data._isMultiHit = mind.multiHit;
        data._isBarrierVoid = mind.barrierVoid;
        data._atkMotionSpeed = mind.atkMotionSpeed;
        data._isDropManaAll = mind.dropManaAll;
        data._regeneratePer = mind.regeneratePer;
        data._regenerateVal = mind.regenerateVal;
        data._regenerateInterval = mind.regenerateInterval;
        data._range = mind.range;
        data._supportTime = mind.activeTime;
        data._supportChara = supportChara;
        data._isActive = true;
        data._effectName = mind.effectName;
        data.moveSpeedVal = mind.moveSpeedVal;
        data.mind = mind;
        data.turn = cb.pvpCharaAction.Param.Turn;
        supportList.Add(data);

        if (cb._charaStatus != null)
        {
            cb._charaStatus.SetMindStatus(data);
        }
    }

    private bool IsBuff(PVPSupportData data)
    {
        return data._supportChara == null || data._supportChara._charaParamInfo.type == cb._charaParamInfo.type;
    }

    private float Sum(System.Func<PVPSupportData, float> value)
    {
        float sum = 0f;
        foreach (PVPSupportData data in supportList)
        {
            if (data._isActive)
            {
                sum += value(data);
            }
        }
        return sum;
    }

    private bool Any(System.Func<PVPSupportData, bool> value)
    {
        return supportList.Exists(t => t._isActive && value(t));
    }

    /// <summary>
    /// Ends the effects whose turns have passed.
    /// </summary>
    public void MindEndCheck()
    {
        int turn = cb.pvpCharaAction.Param.Turn;
        supportList.RemoveAll(t => turn - t.turn >= t._supportTime);
    }

    public void BuffReset()
    {
        supportList.RemoveAll(t => IsBuff(t));
    }

    public void DebuffReset()
    {
        supportList.RemoveAll(t => !IsBuff(t));
    }

    /// <summary>
    /// Heals the unit by each regenerating effect, once a turn.
    /// </summary>
    public void ExecRegenerate()
    {
        foreach (PVPSupportData data in supportList.ToArray())
        {
            if (!data._isActive)
            {
                continue;
            }
            if (data._regeneratePer > 0f)
            {
                cb.pvpCharaAction.Param.HealPer(data._regeneratePer);
            }
            else if (data._regenerateVal > 0)
            {
                cb.pvpCharaAction.Param.HealVal(data._regenerateVal);
            }
        }
    }

    public bool IsMindExecRegenerate()
    {
        return Any(t => t._regeneratePer > 0f || t._regenerateVal > 0);
    }

    #region figures

    public float GetMindAtkPer()
    {
        return Sum(t => t._atkUpPer) - Sum(t => t.mind.PVPAtkDownPer);
    }

    public float GetMindDefPer()
    {
        return Sum(t => t._defUpPer);
    }

    public float GetMindHitVal()
    {
        return Sum(t => t._hitUpVal);
    }

    public float GetMindAvoidVal()
    {
        return Sum(t => t._avoidUpVal);
    }

    public float GetMindCriticalVal()
    {
        return Sum(t => t._criticalUpVal);
    }

    public float GetMoveSpeedVal()
    {
        return Sum(t => t.moveSpeedVal);
    }

    public float GetAllResistRate()
    {
        return Sum(t => t._allResistRate);
    }

    public float GetMindDefDamagePer(bool delCount = true)
    {
        return Sum(t => t._defDamagePer);
    }

    public float GetMindAtkDamagePer()
    {
        return Sum(t => t._atkDamagePer);
    }

    /// <summary>
    /// Lowest HP a hit leaves the unit with (boss battles keep a share of the maximum HP).
    /// </summary>
    public int GetKeepHPVal()
    {
        int keep = 0;
        foreach (PVPSupportData data in supportList)
        {
            if (data._isActive && data.mind.PVPKeepHPPer > 0f)
            {
                keep = Mathf.Max(keep, (int)(cb._battleParamInfo.hpMax * data.mind.PVPKeepHPPer));
            }
        }
        return keep;
    }

    #endregion

    #region flags

    public bool IsMindExecForceHit(bool delCount = true)
    {
        return Any(t => t._isForceHit);
    }

    public bool IsMindExecForceAvoid(bool delCount = true)
    {
        return Any(t => t._isForceAvoid);
    }

    public bool IsMindExecBarrierVoid()
    {
        return Any(t => t._isBarrierVoid);
    }

    public bool IsProvoke()
    {
        return Any(t => t.mind.provoke);
    }

    public bool GetGuardVoid()
    {
        return Any(t => t.mind.PVPGuardVoid);
    }

    public bool GetShadowCloningVoid()
    {
        return Any(t => t.mind.PVPShadowCloning);
    }

    public float GetDefVoid()
    {
        return Sum(t => t.mind.PVPSkillDefVoidRate);
    }

    public bool CounterAttackVoid()
    {
        return Any(t => t.mind.PVPCounterAttackVoid);
    }

    public float ReducedDamageVoid()
    {
        return Sum(t => t.mind.PVPReducedDamageVoid);
    }

    /// <summary>
    /// True while a mind changes the colour of the cores the unit drops.
    /// </summary>
    public bool ChangeDropMana()
    {
        return Any(t => t.mind.PVPChangeCoreColor);
    }

    #endregion
}

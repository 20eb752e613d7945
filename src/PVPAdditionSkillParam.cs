using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skill buffs and debuffs on a unit in a PvP battle. A unit that ends its own skill takes the
/// skill's buff figures (SetSkillBuff(cb)); a unit struck by a skill takes the attacker's debuff
/// figures (SetSkillBuff(attacker, null, false)). Each lasts the skill's activeTime in the unit's
/// turns, as the PvP status effects do (PVPCharaStatusEffect).
/// </summary>
public class PVPAdditionSkillParam
{
    /// <summary>
    /// One skill's effect on the unit: the skill's figures, whether they are its buff (on the
    /// caster) or its debuff (on the unit struck), and the turn it began.
    /// </summary>
    private class SkillBuffData
    {
        public SkillParam skill;
        public CharaBehavior caster;
        public bool isBuff;
        public int turn;
        public float time;
    }

    private CharaBehavior cb;

    private List<SkillBuffData> buffList = new List<SkillBuffData>();

    public PVPAdditionSkillParam(CharaBehavior cb)
    {
        this.cb = cb;
    }

    /// <summary>
    /// Puts the caster's skill on this unit: as a buff when isBuff (the caster ending its own
    /// skill), else as a debuff (the unit struck by it). A skill with no duration adds nothing;
    /// the same caster's skill of the same kind replaces the one before.
    /// </summary>
    public void SetSkillBuff(CharaBehavior caster, GameObject keepEffect = null, bool isBuff = true)
    {
        if (caster == null || caster._battleParamInfo == null || caster._battleParamInfo.skill == null)
        {
            return;
        }
        SkillParam skill = caster._battleParamInfo.skill;
        if (skill.activeTime <= 0f)
        {
            return;
        }
        buffList.RemoveAll(t => t.caster == caster && t.isBuff == isBuff);
        buffList.Add(new SkillBuffData()
        {
            skill = skill,
            caster = caster,
            isBuff = isBuff,
            turn = cb.pvpCharaAction.Param.Turn,
            time = skill.activeTime,
        });
    }

    /// <summary>
    /// Ends the effects whose turns have passed.
    /// </summary>
    public void SkillBuffEndCheck()
    {
        int turn = cb.pvpCharaAction.Param.Turn;
        buffList.RemoveAll(t => turn - t.turn >= t.time);
    }

    /// <summary>
    /// Ends every buff.
    /// </summary>
    public void BuffReset()
    {
        buffList.RemoveAll(t => t.isBuff);
    }

    /// <summary>
    /// Ends every debuff; showEffect shows the cure.
    /// </summary>
    public void DebuffReset(bool showEffect)
    {
        int count = buffList.RemoveAll(t => !t.isBuff);
        if (count > 0 && showEffect && cb._charaStatus != null)
        {
            cb._charaStatus.SetHealAbnormalEffect();
        }
    }

    private float SumBuff(System.Func<SkillParam, float> value)
    {
        float sum = 0f;
        foreach (SkillBuffData data in buffList)
        {
            if (data.isBuff)
            {
                sum += value(data.skill);
            }
        }
        return sum;
    }

    private float SumDebuff(System.Func<SkillParam, float> value)
    {
        float sum = 0f;
        foreach (SkillBuffData data in buffList)
        {
            if (!data.isBuff)
            {
                sum += value(data.skill);
            }
        }
        return sum;
    }

    private bool AnyBuff(System.Func<SkillParam, bool> value)
    {
        return buffList.Exists(t => t.isBuff && value(t.skill));
    }

    private bool AnyDebuff(System.Func<SkillParam, bool> value)
    {
        return buffList.Exists(t => !t.isBuff && value(t.skill));
    }

    #region figures

    public float GetAtkPer()
    {
        return SumBuff(s => s.atkUpPer) - SumDebuff(s => s.atkDownPer);
    }

    public float GetAtkVal()
    {
        return SumBuff(s => s.atkUpVal) - SumDebuff(s => s.atkDownVal);
    }

    public float GetDefPer()
    {
        return SumBuff(s => s.defUpPer) - SumDebuff(s => s.defDownPer);
    }

    public float GetDefVal()
    {
        return SumBuff(s => s.defUpVal) - SumDebuff(s => s.defDownVal);
    }

    public float GetHitUpVal()
    {
        return SumBuff(s => s.hitUpVal) - SumDebuff(s => s.hitDownEnemyVal);
    }

    public float GetAvoidVal()
    {
        return SumBuff(s => s.avoidUpVal) - SumDebuff(s => s.avoidDownVal);
    }

    public float GetCriticalVal()
    {
        return SumBuff(s => s.criticalUpVal) - SumDebuff(s => s.criticalDownVal);
    }

    public float GetMoveSpeedVal()
    {
        return SumBuff(s => s.moveSpeedVal) - SumDebuff(s => s.moveSpeedDownVal);
    }

    public float GetMoveSpeedPer()
    {
        return SumBuff(s => s.moveSpeedPer) + SumDebuff(s => s.moveSpeedPer);
    }

    public float GetAllResistRate()
    {
        return SumBuff(s => s.allResistRate);
    }

    #endregion

    #region what the buffs let the unit ignore

    public bool GetGuardVoid()
    {
        return AnyBuff(s => s.buffGuardVoid);
    }

    public bool GetBarrierVoid()
    {
        return AnyBuff(s => s.buffBarrierVoid);
    }

    public bool GetShadowCloningVoid()
    {
        return AnyBuff(s => s.buffShadowCloningVoid);
    }

    public bool GetCounterAttackVoid()
    {
        return AnyBuff(s => s.buffCounterAttackVoid);
    }

    public float GetDefVoid()
    {
        return SumBuff(s => s.buffDefVoid);
    }

    public float GetReducedDamageVoid()
    {
        return SumBuff(s => s.buffReducedDamageVoid);
    }

    /// <summary>
    /// Rolls the buffs' chance to cure the unit's ailments.
    /// </summary>
    public bool ReStateAbnormal()
    {
        return AnyBuff(s => s.reStateAbnormal > 0f && s.reStateAbnormal >= Random.value);
    }

    /// <summary>
    /// Rolls the buffs' chance to cure the unit's debuffs.
    /// </summary>
    public bool ReStateDebuff()
    {
        return AnyBuff(s => s.reStateDebuff > 0f && s.reStateDebuff >= Random.value);
    }

    #endregion

    #region what the debuffs break on the unit

    public bool BarrierBreak()
    {
        return AnyDebuff(s => s.deBuffBarrierBreak);
    }

    public bool ShadowCloningBreak()
    {
        return AnyDebuff(s => s.deBuffShadowCloningBreak);
    }

    public bool GuardBreak()
    {
        return AnyDebuff(s => s.debuffGuardBreak);
    }

    public bool CounterBreak()
    {
        return AnyDebuff(s => s.debuffCounterBreak);
    }

    /// <summary>
    /// True while a debuff makes the unit waste its core.
    /// </summary>
    public bool WasteOfCore()
    {
        return AnyDebuff(s => s.debuffWasteOfCore > 0);
    }

    public float ParalyzeResistDown()
    {
        return SumDebuff(s => s.paralyzeResistDown);
    }

    public float PoisonResistDown()
    {
        return SumDebuff(s => s.poisonResistDown);
    }

    public float SparkResistDown()
    {
        return SumDebuff(s => s.sparkResistDown);
    }

    public float BlindResistDown()
    {
        return SumDebuff(s => s.blindResistDown);
    }

    public float SlowResistDown()
    {
        return SumDebuff(s => s.slowResistDown);
    }

    public float SkillBanResistDown()
    {
        return SumDebuff(s => s.skillBanResistDown);
    }

    public float MindBanResistDown()
    {
        return SumDebuff(s => s.mindBanResistDown);
    }

    public float HealBanResistDown()
    {
        return SumDebuff(s => s.healBanResistDown);
    }

    public float AllResistDown()
    {
        return SumDebuff(s => s.allResistDown);
    }

    #endregion
}

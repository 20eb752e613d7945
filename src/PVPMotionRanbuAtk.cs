using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP ranbu skill: a small hit on the target at each ranbu timing of the motion, then the
/// finishing hit with the skill's blow.
/// </summary>
public class PVPMotionRanbuAtk
{
    private CharaBehavior cb;

    public PVPMotionRanbuAtk(CharaBehavior cb)
    {
        this.cb = cb;
    }

    /// <summary>
    /// The finishing hit; false, as it is done.
    /// </summary>
    public bool Attack(CharaBehavior target)
    {
        Hit(target, SKILL_DAMAGE_TYPE.FINISH, SkillRate(), cb._battleParamInfo.skill.blowPower);
        return false;
    }

    /// <summary>
    /// A small hit at a ranbu timing.
    /// </summary>
    public void Attack(CharaBehavior target, SKILL_DAMAGE_TYPE type)
    {
        Hit(target, type, RanbuRate(), 0f);
    }

    public void End()
    {
    }

    /// <summary>
    /// Damage rate of the skill: its damageRate, or 1 when it has none.
    /// </summary>
    private float SkillRate()
    {
        float rate = cb._battleParamInfo.skill.damageRate;
        return rate > 0f ? rate : 1f;
    }

    /// <summary>
    /// The skill's hit on one unit: its blow, its flags, its hit effect of the timing.
    /// </summary>
    private void Hit(CharaBehavior target, SKILL_DAMAGE_TYPE timing, float rate, float blowPower)
    {
        if (target == null || !target.IsAlive())
        {
            return;
        }
        cb.pvpCharaAction.Param.AtkInfo.Attack(PVPCharaAttack.PVPDamageType.SKILL, target, blowPower,
            cb._battleParamInfo.skill.flag, cb.GetSkillHitEffectPrefab(timing), rate);
    }

    /// <summary>
    /// Damage rate of one ranbu hit: the skill rate times its ranbuDamageRate (the plain rate
    /// when that is not positive), as bhSkillRanbu takes it.
    /// </summary>
    private float RanbuRate()
    {
        float rate = SkillRate() * cb._battleParamInfo.skill.ranbuDamageRate;
        return rate > 0f ? rate : SkillRate();
    }
}

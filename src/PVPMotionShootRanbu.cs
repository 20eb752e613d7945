using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP shoot ranbu skill: the volley strikes the target with the skill's ranbu rate and then its
/// finishing blow.
/// </summary>
public class PVPMotionShootRanbu
{
    private CharaBehavior cb;

    public PVPMotionShootRanbu(CharaBehavior cb)
    {
        this.cb = cb;
    }

    /// <summary>
    /// Strikes the target; false, as it is done.
    /// </summary>
    public bool Attack(CharaBehavior target)
    {
        Hit(target, SKILL_DAMAGE_TYPE.RANBU1, RanbuRate(), 0f);
        Hit(target, SKILL_DAMAGE_TYPE.FINISH, SkillRate(), cb._battleParamInfo.skill.blowPower);
        return false;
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

using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP block area skill carried by the motion: strikes every target in the block at the
/// motion's finish.
/// </summary>
public class PVPMotionBlockAreaMotionAtk
{
    private CharaBehavior cb;

    public PVPMotionBlockAreaMotionAtk(CharaBehavior cb)
    {
        this.cb = cb;
    }

    /// <summary>
    /// Strikes the targets; false, as it is done.
    /// </summary>
    public bool Attack(List<CharaBehavior> targetList)
    {
        if (targetList != null)
        {
            foreach (CharaBehavior target in targetList.ToArray())
            {
                Hit(target, SKILL_DAMAGE_TYPE.FINISH, SkillRate(), cb._battleParamInfo.skill.blowPower);
            }
        }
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
}

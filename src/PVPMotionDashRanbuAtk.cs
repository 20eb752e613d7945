using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP dash and ranbu skill: the dash starts at the motion's skill event, small hits follow at
/// its ranbu timings, and the finishing hit at its finish.
/// </summary>
public class PVPMotionDashRanbuAtk
{
    private CharaBehavior cb;

    public PVPMotionDashRanbuAtk(CharaBehavior cb)
    {
        this.cb = cb;
    }

    private bool isMoving;

    /// <summary>
    /// The motion's skill event: the dash begins.
    /// </summary>
    public void MoveStart()
    {
        isMoving = true;
    }

    /// <summary>
    /// Called every frame with the finish event: on the event, the finishing hit, and true so
    /// that the caller takes it once.
    /// </summary>
    public bool Attack(CharaBehavior target, bool startEvent)
    {
        if (!startEvent)
        {
            return false;
        }
        Hit(target, SKILL_DAMAGE_TYPE.FINISH, SkillRate(), cb._battleParamInfo.skill.blowPower);
        isMoving = false;
        return true;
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
        isMoving = false;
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

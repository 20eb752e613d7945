using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP throw-around skill: every target is caught at the motion's skill event, takes a small hit
/// at each ranbu timing, and the finishing throw at the finish.
/// </summary>
public class PVPMotionNageAround
{
    private CharaBehavior cb;

    public PVPMotionNageAround(CharaBehavior cb)
    {
        this.cb = cb;
    }

    private List<CharaBehavior> caughtList = new List<CharaBehavior>();

    /// <summary>
    /// The motion's skill event: the targets are caught.
    /// </summary>
    public void ExecAroundAction(List<CharaBehavior> targetList)
    {
        caughtList.Clear();
        if (targetList != null)
        {
            caughtList.AddRange(targetList);
        }
    }

    /// <summary>
    /// On the finish event, the finishing throw on every target; true when it was thrown.
    /// </summary>
    public bool ExecAroundNage(List<CharaBehavior> targetList, bool startEvent)
    {
        if (!startEvent || targetList == null)
        {
            return false;
        }
        foreach (CharaBehavior target in targetList.ToArray())
        {
            Hit(target, SKILL_DAMAGE_TYPE.FINISH, SkillRate(), cb._battleParamInfo.skill.blowPower);
        }
        caughtList.Clear();
        return true;
    }

    /// <summary>
    /// A small hit on every target at a ranbu timing.
    /// </summary>
    public void Attack(List<CharaBehavior> targetList, SKILL_DAMAGE_TYPE type)
    {
        if (targetList == null)
        {
            return;
        }
        foreach (CharaBehavior target in targetList.ToArray())
        {
            Hit(target, type, RanbuRate(), 0f);
        }
    }

    public void End()
    {
        caughtList.Clear();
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

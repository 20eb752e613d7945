using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP front area skill: the targets in front are held while the skill's effect plays, and
/// struck when the effect event comes (or the effect ends without one).
/// </summary>
public class PVPMotionFrontAreaAtk
{
    private CharaBehavior cb;

    public PVPMotionFrontAreaAtk(CharaBehavior cb)
    {
        this.cb = cb;
    }

    private List<CharaBehavior> hitStopList = new List<CharaBehavior>();
    private EffectParam hitStopEffect;

    /// <summary>
    /// Set by PVPCharaMotionEvent: what to run when the motion's effect event comes.
    /// </summary>
    public System.Action ExecEffectEvent;

    /// <summary>
    /// True once the motion's effect event has come.
    /// </summary>
    public bool callEffectEvent;

    /// <summary>
    /// Holds the targets still while the skill's effect plays.
    /// </summary>
    public void HitStop(List<CharaBehavior> targetList, EffectParam effect)
    {
        ReleaseHitStop();
        hitStopEffect = effect;
        if (targetList == null)
        {
            return;
        }
        foreach (CharaBehavior target in targetList)
        {
            if (target != null && target.IsAlive())
            {
                target.ChangeHitStopState(true);
                hitStopList.Add(target);
            }
        }
    }

    /// <summary>
    /// Stands in for an effect event that never came: once the held effect has ended, the event
    /// is run.
    /// </summary>
    public void Update()
    {
        if (callEffectEvent || hitStopEffect == null || hitStopList.Count == 0)
        {
            return;
        }
        if (!hitStopEffect.IsPlaying())
        {
            hitStopEffect = null;
            if (ExecEffectEvent != null)
            {
                ExecEffectEvent();
            }
        }
    }

    /// <summary>
    /// Strikes every target and lets them go; false, as it is done.
    /// </summary>
    public bool Attack(List<CharaBehavior> targetList)
    {
        ReleaseHitStop();
        if (targetList != null)
        {
            foreach (CharaBehavior target in targetList.ToArray())
            {
                Hit(target, SKILL_DAMAGE_TYPE.FINISH, SkillRate(), cb._battleParamInfo.skill.blowPower);
            }
        }
        return false;
    }

    protected void ReleaseHitStop()
    {
        foreach (CharaBehavior target in hitStopList)
        {
            if (target != null)
            {
                target.ChangeHitStopState(false);
            }
        }
        hitStopList.Clear();
    }

    public void End()
    {
        ReleaseHitStop();
        hitStopEffect = null;
        callEffectEvent = false;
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

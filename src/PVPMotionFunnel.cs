using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP funnel skill: sends the skill's funnels (FunnelBehavior) at the target; the action lasts
/// until every funnel is back.
/// </summary>
public class PVPMotionFunnel
{
    private CharaBehavior cb;

    public PVPMotionFunnel(CharaBehavior cb)
    {
        this.cb = cb;
    }

    private ObjectInstance<FunnelBehavior> funnel;

    /// <summary>
    /// Sends the funnels; false, as the launch is done.
    /// </summary>
    public bool Support(CharaBehavior target)
    {
        funnel = cb.InstantiateSkillObject<FunnelBehavior>();
        if (funnel != null)
        {
            Transform origin = funnel.HasLocator ? funnel.Locator : cb._bodyTransform;
            funnel.Behavior.Initialize(cb, origin, SkillRate(), target);
        }
        return false;
    }

    /// <summary>
    /// True when no funnel is out, or all are back.
    /// </summary>
    public bool IsEnd()
    {
        if (funnel == null || funnel.Behavior == null)
        {
            return true;
        }
        return funnel.Behavior.FunnelAllEnd();
    }

    public void End()
    {
        funnel = null;
    }

    /// <summary>
    /// Damage rate of the skill: its damageRate, or 1 when it has none.
    /// </summary>
    private float SkillRate()
    {
        float rate = cb._battleParamInfo.skill.damageRate;
        return rate > 0f ? rate : 1f;
    }
}

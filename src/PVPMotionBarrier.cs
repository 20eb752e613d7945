using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP barrier skill: puts the skill's barrier (BarrierBehavior) on the caster for the skill's
/// turns. Activated is true while the barrier stands; BarrierBehavior clears it at its end.
/// </summary>
public class PVPMotionBarrier
{
    private CharaBehavior cb;

    public PVPMotionBarrier(CharaBehavior cb)
    {
        this.cb = cb;
    }

    private ObjectInstance<BarrierBehavior> barrier;

    public bool Activated { get; set; }

    /// <summary>
    /// Raises the barrier; false, as it is done.
    /// </summary>
    public bool Support()
    {
        ForcedEnd();
        barrier = cb.InstantiateSkillObject<BarrierBehavior>();
        if (barrier != null)
        {
            SkillParam skill = cb._battleParamInfo.skill;
            Transform origin = barrier.Locator != null ? barrier.Locator : cb._bodyTransform;
            // A durability of 0 from data becomes -1 (no limit), as bhSkill passes it.
            int durable = skill.durable == 0 ? -1 : skill.durable;
            barrier.Behavior.PVPInitialize(cb, origin, skill.barrierPer, skill.barrierVal, skill.activeTime,
                skill.barrierType, skill.barrierActiveType, cb.pvpCharaAction.Param.Turn, durable);
            Activated = true;
        }
        return false;
    }

    /// <summary>
    /// Shows or hides the standing barrier.
    /// </summary>
    public void BarrierDisp(bool active)
    {
        if (Activated && barrier != null && barrier.Behavior != null)
        {
            barrier.Behavior.HideBarrier(active);
        }
    }

    /// <summary>
    /// Takes the barrier down at once.
    /// </summary>
    public void ForcedEnd()
    {
        if (barrier != null && barrier.Behavior != null && Activated)
        {
            barrier.Behavior.ForceEnd();
        }
        barrier = null;
        Activated = false;
    }

    public void End()
    {
    }
}

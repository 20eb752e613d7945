using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP status-up skill (Constants.IsStatusUpID): at the motion's skill end event, the caster's
/// own-side units in the skill's range take its buff (PVPAdditionSkillParam) and the skill's
/// effect stays on them. Activated is true while the buff is on.
/// </summary>
public class PVPMotionStatusUp
{
    private CharaBehavior cb;

    public PVPMotionStatusUp(CharaBehavior cb)
    {
        this.cb = cb;
    }

    public bool Activated { get; set; }

    /// <summary>
    /// Puts the status-up on the targets at the skill end event; false for other skills, whose
    /// end effect the caller plays itself.
    /// </summary>
    public bool SetStatusUpInfo(int effectIndex)
    {
        if (!Constants.IsStatusUpID(cb._battleParamInfo.skill.id))
        {
            return false;
        }
        List<CharaBehavior> targets = PVPCharaFindTargetMySelf.FindMindTargetBuff(cb, cb._battleParamInfo.skill.pvpSkillRangeBit);
        if (!targets.Contains(cb))
        {
            targets.Add(cb);
        }
        foreach (CharaBehavior target in targets)
        {
            if (target == null || !target.IsAlive())
            {
                continue;
            }
            target.pvpCharaAction.Param.AddSkillParam.SetSkillBuff(cb, null, true);
        }
        cb._skillEffectInfo.InstantiateSkillEffect(effectIndex, true);
        Activated = true;
        return true;
    }

    public void End()
    {
        Activated = false;
    }
}

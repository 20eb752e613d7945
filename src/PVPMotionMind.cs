using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP mind: the units of the caster's side in the mind's range (the target when it has none)
/// take the mind's effect (PVPAdditionMindParam) and its heal. Support is polled each frame and
/// is true once the caster's motion has ended.
/// </summary>
public class PVPMotionMind
{
    private CharaBehavior cb;

    public PVPMotionMind(CharaBehavior cb)
    {
        this.cb = cb;
    }

    private bool isExec;

    public bool Support(CharaBehavior target)
    {
        if (!isExec)
        {
            isExec = true;
            MindParam mind = cb._battleParamInfo.mind;
            List<CharaBehavior> targets = PVPCharaFindTargetMySelf.FindMindTargetBuff(cb, mind.pvpSkillRangeBit);
            if (targets.Count == 0)
            {
                targets.Add(target != null ? target : cb);
            }
            foreach (CharaBehavior chara in targets)
            {
                if (chara == null || !chara.IsAlive())
                {
                    continue;
                }
                chara.pvpCharaAction.Param.AddMindParam.SetMindBuff(cb);
                if (mind.healPer > 0f)
                {
                    chara.pvpCharaAction.Param.HealPer(mind.healPer);
                }
                else if (mind.healVal > 0)
                {
                    chara.pvpCharaAction.Param.HealVal(mind.healVal);
                }
            }
        }
        return !cb._animInfo.IsAnimPlaying;
    }

    public void End()
    {
        isExec = false;
    }
}

using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP mind: the units of the caster's side in the mind's range (the target when it has none)
/// take the mind's effect (PVPAdditionMindParam) and its heal; the mind is then spent until its
/// cool time is over. Support is polled each frame and is true once the caster's motion has ended.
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
            // Spent: ReadyAction makes it ready again at the unit's turn UseMindSkillTurn.
            cb._battleParamInfo.isMindExec = false;
            PVPCharaParam param = cb.pvpCharaAction.Param;
            param.UseMindSkillTurn = param.Turn + CoolTurns();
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

    /// <summary>
    /// The cool time (the unit's turns) of the caster's arena mind row (`ct`), the row found as
    /// CreateBattleParam found it: from the caster's unit among its side's units.
    /// </summary>
    private int CoolTurns()
    {
        VsDataManager vs = BattleDataManager.vs_data;
        List<SSvUnit> units = new List<SSvUnit>();
        if (cb._charaParamInfo.IsPlayerChara)
        {
            units.AddRange(vs.MyParty.unit);
            if (vs.MultiAssist != null)
            {
                units.AddRange(System.Array.ConvertAll(vs.MultiAssist, a => a == null ? null : a.assist_unit));
            }
        }
        else
        {
            foreach (SSvUnit[] wave in vs.enemyUnitDir.Values)
            {
                units.AddRange(wave ?? new SSvUnit[0]);
            }
            units.AddRange(vs.guardianUnit.Values);
        }
        SSvUnit unit = units.Find(u => u != null && u.uid == cb._battleParamInfo.unique_id && u.bid == cb._battleParamInfo.cid);
        BattleData.BaseDataInfo info = unit == null ? null : new BattleData.GetBaseData().MakeInfo(unit, true);
        return info == null || info.pvpMind == null ? 0 : info.pvpMind.ct;
    }

    public void End()
    {
        isExec = false;
    }
}

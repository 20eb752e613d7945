/*
 * Walks a character away at 5 units per second of battle time: +x for player characters, -x for
 * all others. It never returns true.
 */
using UnityEngine;

/// <summary>
/// 立ち去るときのやーつ
/// </summary>
public class exRunAway : baseBehavior
{
    public exRunAway(CharaBehavior chr) : base(chr)
    {
        mode = eBehaviorMode.exRunAway;

        _chara._animInfo.SetState(eCharaState.Walk);
        _chara._charaMat.SetDirection(_chara._moveInfo.directionType);
    }

    public override bool Execute()
    {
        float dir = 0.0f;
        if (_chara._charaParamInfo.IsPlayerChara == true)
        {
            dir = 1.0f;
        }
        else
        {
            dir = -1.0f;
        }
        // Translate with no space argument moves in the transform's local axes.
        _chara._transform.Translate(new Vector3(5.0f * BattleManagerCommon.GetDeltaTime(true, null) * dir, 0, 0));

        return false;
    }
}

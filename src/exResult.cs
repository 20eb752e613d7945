/*
 * Result pose: sets the win animation and faces the move direction. Each Execute then moves 30% of
 * the remaining distance toward the target set by SetTargetPosition. It never reports completion.
 */
using UnityEngine;

/// <summary>
/// リザルト時の挙動
/// </summary>
public class exResult : baseBehavior
{
    private Vector3 _startPosition;
    private Vector3 _targetPosition;

    public exResult(CharaBehavior chr) : base(chr)
    {
        //待機状態
        mode = eBehaviorMode.exResult;

        _startPosition = _chara._transform.position;
        _targetPosition = _startPosition;

        _chara._animInfo.SetState(eCharaState.Win);
        _chara._charaMat.SetDirection(_chara._moveInfo.directionType);
    }

    public void SetTargetPosition(Vector3 pos)
    {
        _targetPosition = pos;
    }

    public override bool Execute()
    {
        Vector3 vec = _chara._transform.position;
        // The step is per call, not scaled by delta time. A 10-unit gap becomes 7, then 4.9,
        // approaching the target without exactly reaching it.
        vec += (_targetPosition - vec) * 0.3f;
        _chara._transform.position = vec;

        return false;
    }
}

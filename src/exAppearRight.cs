/*
 * Walks a character in from an offset start to the position it had at construction, blending
 * linearly and returning true on arrival. The offset and duration both shrink as z grows.
 */
using UnityEngine;

/// <summary>
/// 敵キャラクター登場用
/// </summary>
public class exAppearRight : baseBehavior
{
    private Vector3 _startPosition;
    private Vector3 _targetPosition;
    private float _appearTime;
    private float _appearTimeMax;

    public exAppearRight(CharaBehavior chr) : base(chr)
    {
        //待機状態
        mode = eBehaviorMode.exAppearRight;

        _targetPosition = _chara._transform.position;
        // The start is shifted in +x by 2.0 - 0.1*z. For z = 3 that is 1.7 units, and the duration
        // is 1.3 - 0.3 = 1.0 s.
        _startPosition = new Vector3(_targetPosition.x + 2.0f - 0.1f * _targetPosition.z, _targetPosition.y, _targetPosition.z);

        _appearTimeMax = _appearTime = 1.3f - 0.1f * _targetPosition.z;

        _chara._transform.position = _startPosition;
        _chara._animInfo.SetState(eCharaState.Walk);
        _chara._meshInfo.ShowStartupMeshes();
    }

    public override bool Execute()
    {
        _appearTime -= BattleManagerCommon.GetDeltaTime(true, null);
        // blendRate falls from 1 to 0 and is clamped at 0, so the last step puts the character
        // exactly on the target.
        float blendRate = Mathf.Max(_appearTime / _appearTimeMax, 0.0f);

        var vec = _startPosition * blendRate + _targetPosition * (1.0f - blendRate);
        _chara._transform.position = vec;

        return blendRate <= 0.0f;
    }
}

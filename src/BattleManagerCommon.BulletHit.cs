using UnityEngine;

/// <summary>
/// Battle managers (quest and PvP): the hit test of a bullet's path against a character's circle, used by
/// FindChara.FindBulletTarget.
/// </summary>
public partial class BattleManagerCommon
{
	/// <summary>
	/// Whether the bullet's path from startPos to bulletPos passes within hitLen of circlePos.
	/// Returns the squared distance from circlePos to the nearest point of the path when it does
	/// (0 counts as a hit), otherwise -1, in the manner of IsCircleToCircleHitCheck.
	/// </summary>
	public float IsCircleToBulletHitCheck(Vector3 circlePos, Vector3 bulletPos, float hitLen, Vector3 startPos)
	{
		Vector3 path = bulletPos - startPos;
		Vector3 nearest = bulletPos;
		float pathSqr = path.sqrMagnitude;
		if (pathSqr > 0f)
		{
			float t = Mathf.Clamp01(Vector3.Dot(circlePos - startPos, path) / pathSqr);
			nearest = startPos + path * t;
		}
		float sqrMagnitude = (circlePos - nearest).sqrMagnitude;
		if (sqrMagnitude <= hitLen * hitLen)
		{
			return sqrMagnitude;
		}
		return -1f;
	}
}

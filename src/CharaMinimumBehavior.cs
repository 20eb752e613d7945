/*
 * Inspector-set data for a reduced character: body transform and animation, an event component,
 * attack and wait clip names, a name, a wait offset and a stop angle, with no logic.
 */
using UnityEngine;

public class CharaMinimumBehavior : MonoBehaviour
{
	public Transform bodyTransform;
	public Animation bodyAnimation;

	public CharaMinimumEvent minimumEvent;

	public string AttackClipName = string.Empty;
	public string LandWaitClipName = string.Empty;

	public string charaName = string.Empty;

	public Vector3 WaitOffset = Vector3.zero;
	public float RotationStopAngle;
}

using UnityEngine;

/// <summary>
/// Sits on a battleship's prefab. OffsetTarget carries the ship's placement offset and is the
/// parent of its bones; ModelTarget is moved between the field position and the skill effect
/// position, each set per facing on the prefab.
/// </summary>
public class BattleShipBehaviour : MonoBehaviour
{
	public Transform OffsetTarget;

	public Transform ModelTarget;

	public Vector3 LocalPositionLeft;

	public Vector3 LocalPositionRight;

	public Vector3 EffectPositionLeft;

	public Vector3 EffectPositionRight;

	/// <summary>
	/// Puts the model at its field position for the facing.
	/// </summary>
	public void ChangeLocalPosision(bool isLeft)
	{
		if (ModelTarget != null)
		{
			ModelTarget.localPosition = isLeft ? LocalPositionLeft : LocalPositionRight;
		}
	}

	/// <summary>
	/// Puts the model at its skill effect position for the facing.
	/// </summary>
	public void ChangeEffectPosision(bool isLeft)
	{
		if (ModelTarget != null)
		{
			ModelTarget.localPosition = isLeft ? EffectPositionLeft : EffectPositionRight;
		}
	}
}

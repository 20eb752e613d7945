using UnityEngine;

/// <summary>
/// Keeps a copy of a transform's local position, rotation and scale, and puts them back on a
/// transform later.
/// </summary>
public class TransformValueKeeper
{
	private Vector3 localPosition = Vector3.zero;

	private Quaternion localRotation = Quaternion.identity;

	private Vector3 localScale = Vector3.one;

	public void SaveTransformFrom(Transform trans)
	{
		localPosition = trans.localPosition;
		localRotation = trans.localRotation;
		localScale = trans.localScale;
	}

	public void ApplyLocalToTransform(Transform trans)
	{
		trans.localPosition = localPosition;
		trans.localRotation = localRotation;
		trans.localScale = localScale;
	}
}

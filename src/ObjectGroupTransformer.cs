/*
 * Passes each call on to every ObjectTransformer in m_objs and skips null entries, so a group of
 * objects is placed or moved as one. The Is* queries return true as soon as one member matches,
 * not when all do.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a group of ObjectTransformers together: every call is passed to each member of m_objs.
/// </summary>
public class ObjectGroupTransformer : MonoBehaviour
{
	public List<ObjectTransformer> m_objs = new List<ObjectTransformer>();

	/// <summary>
	/// Sets each member's m_speed_x. ObjectTransformer.Update reads this value every frame, so the
	/// change also affects moves already under way.
	/// </summary>
	public void SetMoveSpeed(float speed)
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null) obj.m_speed_x = speed;
		}
	}

	public void SetAllPosToDefault_cb()
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null) obj.SetPosToDefault_cb();
		}
	}

	public void SetAllPosToTarget_cb()
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null) obj.SetPosToTarget_cb();
		}
	}

	public void SetAllPosToTarget2_cb()
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null) obj.SetPosToTarget2_cb();
		}
	}

	public void TransformAllToTarget2_cb(bool linear = false)
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null) obj.TransformToTarget2_cb(linear);
		}
	}

	public void TransformAllToDefault_cb(bool linear = false)
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null) obj.TransformToDefault_cb(linear);
		}
	}

	public void TransformAllToTarget_cb(bool linear = false)
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null) obj.TransformToTarget_cb(linear);
		}
	}

	/// <summary>
	/// True while any member still has a goal. An empty list gives false, so waiting on this ends
	/// at once.
	/// </summary>
	public bool IsAnyObjMoving_cb()
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null && obj.IsTransforming()) return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the loose 0.5 arrival distance rather than the exact check. One member at its default
	/// is enough.
	/// </summary>
	public bool IsAnyObjInDefault_cb()
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null && obj.IsInDefaultPosition(false)) return true;
		}
		return false;
	}

	/// <summary>
	/// Like the default check, one member within 0.5 of its target is enough. An empty list gives
	/// false.
	/// </summary>
	public bool IsAnyObjInTarget_cb()
	{
		foreach (ObjectTransformer obj in m_objs)
		{
			if (obj != null && obj.IsInTargetPosition(false)) return true;
		}
		return false;
	}
}

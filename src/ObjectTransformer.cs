using UnityEngine;

/// <summary>
/// Moves one object (m_obj, or this object when m_obj is not set) between a default and a target
/// position, given by the local positions of m_trans_default, m_trans_target and m_trans_target2.
/// SetPosTo*_cb place it at once; TransformTo*_cb start a move that Update carries on each frame
/// at m_speed_x until the object arrives.
/// </summary>
public class ObjectTransformer : MonoBehaviour
{
	public GameObject m_obj;

	public Transform m_trans_default;

	public Transform m_trans_target;

	public Transform m_trans_target2;

	/// <summary>
	/// Speed of a move: the share of the remaining distance covered per frame at 60 frames a
	/// second, or, for a linear move, the distance covered per such frame.
	/// </summary>
	public float m_speed_x = 8f;

	/// <summary>
	/// Distance under which a moving object counts as arrived and is snapped to its goal.
	/// </summary>
	private const float ArriveDistance = 0.5f;

	private Transform m_goal;

	private bool m_linear;

	private Transform MovingTransform
	{
		get { return (m_obj != null) ? m_obj.transform : transform; }
	}

	private void Update()
	{
		if (m_goal == null)
		{
			return;
		}
		Transform trans = MovingTransform;
		Vector3 goal = m_goal.localPosition;
		Vector3 pos = trans.localPosition;
		float step = m_speed_x * 60f * Time.deltaTime;
		if (m_linear)
		{
			pos = Vector3.MoveTowards(pos, goal, step);
		}
		else
		{
			pos = Vector3.Lerp(pos, goal, Mathf.Clamp01(step / 60f));
		}
		if (Vector3.Distance(pos, goal) < ArriveDistance)
		{
			pos = goal;
			m_goal = null;
		}
		trans.localPosition = pos;
	}

	/// <summary>
	/// Stops any move in progress.
	/// </summary>
	public void InitState()
	{
		m_goal = null;
	}

	public bool IsTransforming()
	{
		return m_goal != null;
	}

	/// <summary>
	/// True when the object stands at the target; exact asks for the very position instead of
	/// arrival distance.
	/// </summary>
	public bool IsInTargetPosition(bool exact = false)
	{
		return IsAt(m_trans_target, exact);
	}

	public bool IsInTarget2Position(bool exact = false)
	{
		return IsAt(m_trans_target2, exact);
	}

	public bool IsInDefaultPosition(bool exact = false)
	{
		return IsAt(m_trans_default, exact);
	}

	private bool IsAt(Transform pos, bool exact)
	{
		if (pos == null)
		{
			return false;
		}
		float distance = Vector3.Distance(MovingTransform.localPosition, pos.localPosition);
		return exact ? distance < 0.01f : distance < ArriveDistance;
	}

	public void SetPosToDefault_cb()
	{
		SetPos(m_trans_default);
	}

	public void SetPosToTarget_cb()
	{
		SetPos(m_trans_target);
	}

	public void SetPosToTarget2_cb()
	{
		SetPos(m_trans_target2);
	}

	/// <summary>
	/// Starts moving to the default position; linear moves at a constant speed instead of easing
	/// in.
	/// </summary>
	public void TransformToDefault_cb(bool linear = false)
	{
		StartMove(m_trans_default, linear);
	}

	/// <summary>
	/// Starts moving to the target position; linear moves at a constant speed instead of easing in.
	/// </summary>
	public void TransformToTarget_cb(bool linear = false)
	{
		StartMove(m_trans_target, linear);
	}

	/// <summary>
	/// Starts moving to the second target position.
	/// </summary>
	public void TransformToTarget2_cb(bool linear = false)
	{
		StartMove(m_trans_target2, linear);
	}

	private void SetPos(Transform pos)
	{
		m_goal = null;
		if (pos != null)
		{
			MovingTransform.localPosition = pos.localPosition;
		}
	}

	private void StartMove(Transform goal, bool linear)
	{
		m_goal = goal;
		m_linear = linear;
	}
}

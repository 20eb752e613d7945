// Stand-in for NGUI's UIDragDropItem: the base of an item that the player drags and drops. There
// is no drag input, so the hooks run only when a subclass calls them.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	[System.NonSerialized]
	protected Transform mTrans;

	protected virtual void Start()
	{
		mTrans = transform;
	}

	/// A drag starts.
	protected virtual void OnDragDropStart()
	{
		if (mTrans == null) mTrans = transform;
	}

	/// The dragged item moves by delta.
	protected virtual void OnDragDropMove(Vector3 delta)
	{
		mTrans.localPosition += delta;
	}

	/// The item is dropped on surface (null for none).
	protected virtual void OnDragDropRelease(GameObject surface)
	{
	}
}

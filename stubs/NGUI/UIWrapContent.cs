// Stand-in for NGUI's UIWrapContent: keeps its children in one line itemSize apart along the
// scroll view's axis, and moves each child that leaves the view by the line's whole length to the
// other end, so that a few items fill an endless list.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public int itemSize = 100;

	[System.NonSerialized]
	List<Transform> mChildren = new List<Transform>();
	[System.NonSerialized]
	UIScrollView mScroll;
	[System.NonSerialized]
	bool mHorizontal = false;

	void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
	}

	void LateUpdate()
	{
		WrapContent();
	}

	bool CacheScrollView()
	{
		mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScroll == null) return false;
		mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
		return true;
	}

	/// Orders the children by name and lines them up.
	public void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		Collect();
		mChildren.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		ResetChildPositions();
	}

	/// Orders the children by their place along the scroll axis and lines them up.
	public void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		Collect();
		if (mHorizontal) mChildren.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else mChildren.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		ResetChildPositions();
	}

	void Collect()
	{
		mChildren.Clear();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			mChildren.Add(t.GetChild(i));
		}
	}

	void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; ++i)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
		}
	}

	/// Moves the children that are more than half the line's length from the view's centre to
	/// the other end of the line.
	public void WrapContent()
	{
		if (mScroll == null && !CacheScrollView()) return;
		UIPanel panel = mScroll.panel;
		if (panel == null) return;
		Transform t = transform;
		if (t.childCount == 0) return;
		float extents = itemSize * t.childCount * 0.5f;
		if (extents <= 0f) return;

		Vector4 clip = panel.finalClipRegion;
		Vector3 center = t.InverseTransformPoint(panel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			Vector3 pos = child.localPosition;
			if (mHorizontal)
			{
				float distance = pos.x - center.x;
				if (distance < -extents) pos.x += extents * 2f;
				else if (distance > extents) pos.x -= extents * 2f;
				else continue;
			}
			else
			{
				float distance = pos.y - center.y;
				if (distance < -extents) pos.y += extents * 2f;
				else if (distance > extents) pos.y -= extents * 2f;
				else continue;
			}
			child.localPosition = pos;
		}
	}
}

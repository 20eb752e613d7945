// Stand-in for NGUI's UICenterOnChild: springs its scroll view so that a child (the one nearest
// the view's centre on Start and when a drag of the scroll view ends, or the one given to
// CenterOn) sits in the centre of the view, and calls onFinished once it is there.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	[SerializeField]
	float springStrength = 8f;
	public SpringPanel.OnFinished onFinished;

	[System.NonSerialized]
	GameObject mCenteredObject;
	[System.NonSerialized]
	UIScrollView mScrollView;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void Start()
	{
		Recenter();
	}

	UIPanel FindPanel()
	{
		if (mScrollView == null)
		{
			mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (mScrollView != null) mScrollView.onDragFinished = OnDragFinished;
		}
		return mScrollView != null ? mScrollView.panel : null;
	}

	/// Centres on the child nearest to the view's centre.
	public void Recenter()
	{
		UIPanel panel = FindPanel();
		if (panel == null) return;
		Vector4 clip = panel.finalClipRegion;
		Vector3 center = panel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
		Transform closest = null;
		float min = float.MaxValue;
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeInHierarchy) continue;
			float d = (child.position - center).sqrMagnitude;
			if (d < min)
			{
				min = d;
				closest = child;
			}
		}
		if (closest != null) CenterOn(closest);
	}

	void OnDragFinished()
	{
		if (enabled) Recenter();
	}

	/// Springs the scroll view so that the target sits in the centre of its view.
	public void CenterOn(Transform target)
	{
		UIPanel panel = FindPanel();
		if (panel == null || target == null) return;
		mCenteredObject = target.gameObject;
		Transform panelTrans = panel.transform;
		Vector4 clip = panel.finalClipRegion;
		Vector3 offset = panelTrans.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
		if (!mScrollView.canMoveHorizontally) offset.x = 0f;
		if (!mScrollView.canMoveVertically) offset.y = 0f;
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
	}
}

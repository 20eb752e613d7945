// Stand-in for NGUI's SpringPanel: eases a panel (a scroll view) towards a target local position
// frame by frame, keeping its clip window in place, then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public delegate void OnUpdate(Vector3 offset);

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;
	public OnUpdate onUpdate;

	void Update()
	{
		float delta = Time.unscaledDeltaTime;
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * delta));
		bool done = (target - after).sqrMagnitude < 0.01f;
		if (done) after = target;

		Vector3 offset = after - before;
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			panel.clipOffset = co;
		}
		UIScrollView sv = GetComponent<UIScrollView>();
		if (sv != null) sv.UpdateScrollbars(false);
		if (onUpdate != null) onUpdate(offset);

		if (done)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	/// Starts (or retargets) the spring on the object.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

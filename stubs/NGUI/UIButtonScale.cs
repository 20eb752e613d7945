// Stand-in for NGUI's UIButtonScale: scales the target up while the button is pressed and back
// when it is released, with a TweenScale.
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	[SerializeField]
	Transform tweenTarget;
	[SerializeField]
	Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	[SerializeField]
	float duration = 0.2f;

	[System.NonSerialized]
	Vector3 mScale;
	[System.NonSerialized]
	bool mStarted = false;

	void Start()
	{
		if (!mStarted)
		{
			mStarted = true;
			if (tweenTarget == null) tweenTarget = transform;
			mScale = tweenTarget.localScale;
		}
	}

	void OnDisable()
	{
		if (mStarted && tweenTarget != null)
		{
			TweenScale tc = tweenTarget.GetComponent<TweenScale>();
			if (tc != null)
			{
				tc.value = mScale;
				tc.enabled = false;
			}
		}
	}

	void OnPress(bool isPressed)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		Vector3 target = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
		TweenScale.Begin(tweenTarget.gameObject, duration, target).method = UITweener.Method.EaseInOut;
	}
}

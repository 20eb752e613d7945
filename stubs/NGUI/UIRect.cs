// Stand-in for NGUI's UIRect: the common base of widgets and panels, which carries their alpha,
// knows the rectangle above it in the hierarchy and the camera that shows it, and runs OnInit when
// it starts and each time it is enabled again afterwards.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.NonSerialized]
	bool mStarted = false;

	public abstract float alpha { get; set; }

	public Transform cachedTransform { get { return transform; } }

	/// The nearest widget or panel on a parent object, or null.
	public UIRect parent
	{
		get
		{
			Transform p = transform.parent;
			return p != null ? NGUITools.FindInParents<UIRect>(p.gameObject) : null;
		}
	}

	/// The camera that draws the object's layer (that of an interface camera first), or null.
	public Camera anchorCamera
	{
		get
		{
			int mask = 1 << gameObject.layer;
			Camera cam = UICamera.FindCameraFor(mask);
			if (cam != null) return cam;
			Camera main = Camera.main;
			return main != null && (main.cullingMask & mask) != 0 ? main : null;
		}
	}

	protected virtual void OnInit()
	{
	}

	protected virtual void OnEnable()
	{
		if (mStarted) OnInit();
	}

	protected virtual void OnDisable()
	{
	}

	protected void Start()
	{
		mStarted = true;
		OnInit();
	}
}

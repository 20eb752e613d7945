// Stand-in for NGUI's UICamera: the component on the interface camera that turns touches into
// messages (OnPress, OnSelect, OnClick, OnDoubleClick) sent to the touched object's components.
// There is no touch screen: the tests deliver a tap to an object through UICamera.Tap(GameObject),
// the start through Press and Release (its finger between them), and a drag through Press, Drag
// and Release. Raycast casts against the
// colliders of the engine stand-in.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static List<UICamera> list = new List<UICamera>();

	/// Receives the events of touches that hit no object.
	public static GameObject fallThrough;

	/// The camera that delivers the current event (the first interface camera, each frame).
	public static Camera currentCamera;

	/// The hit of the last touch on the tapped object's collider (none if it has none).
	public static RaycastHit lastHit;

	/// The screen position of the last touch.
	public static Vector2 lastTouchPosition = Vector2.zero;

	static GameObject mSelected;
	static GameObject mPressed;
	static GameObject mLastClicked;
	static float mLastClickTime = -1f;

	/// Layers whose objects receive events.
	public LayerMask eventReceiverMask = -1;
	public bool allowMultiTouch = true;

	[System.NonSerialized]
	Camera mCam;

	internal Camera cachedCamera
	{
		get
		{
			if (mCam == null) mCam = GetComponent<Camera>();
			return mCam;
		}
	}

	/// The camera of the first enabled interface camera that draws one of the layers, or null.
	internal static Camera FindCameraFor(int layerMask)
	{
		for (int i = 0; i < list.Count; ++i)
		{
			UICamera c = list[i];
			if (c != null && c.enabled && c.cachedCamera != null && (c.cachedCamera.cullingMask & layerMask) != 0) return c.cachedCamera;
		}
		return null;
	}

	/// Casts a ray from each enabled interface camera (deepest first) through the screen
	/// position against the colliders of the layers it receives events from; true on a hit.
	public static bool Raycast(Vector3 inPos, out RaycastHit hit)
	{
		List<UICamera> cams = new List<UICamera>();
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].enabled && list[i].cachedCamera != null) cams.Add(list[i]);
		}
		cams.Sort((a, b) => b.cachedCamera.depth.CompareTo(a.cachedCamera.depth));
		for (int i = 0; i < cams.Count; ++i)
		{
			Camera cam = cams[i].cachedCamera;
			Ray ray = cam.ScreenPointToRay(inPos);
			int mask = cam.cullingMask & cams[i].eventReceiverMask;
			if (Physics.Raycast(ray, out hit, cam.farClipPlane, mask))
			{
				currentCamera = cam;
				return true;
			}
		}
		hit = new RaycastHit();
		return false;
	}

	/// A tap on the object (or, for null, on empty space, which reaches fallThrough): a press and
	/// its release with the click (OnPress(true), OnSelect, OnPress(false), OnClick and, for a second
	/// tap within a quarter second, OnDoubleClick). Returns whether the tap reached an object.
	public static bool Tap(GameObject go)
	{
		if (!Press(go)) return false;
		Release(true);
		return true;
	}

	/// A finger down on the object (or, for null, on empty space, which reaches fallThrough): sends
	/// OnPress(true) and OnSelect to the components of the object, each only while it is still
	/// active. An object that is inactive, that has no collider that is on (see ColliderOn) or whose
	/// layer the eventReceiverMask of the interface camera drawing it leaves out gets nothing.
	/// Returns whether the press reached an object.
	public static bool Press(GameObject go)
	{
		if (go == null)
		{
			go = fallThrough;
			if (go == null) return false;
		}
		else
		{
			if (!go.activeInHierarchy) return false;
			if (!ColliderOn(go) || Covered(go)) return false;
		}
		if (!go.activeInHierarchy) return false;

		// The interface camera that draws the object's layer (the first one for fallThrough).
		UICamera cam = null;
		for (int i = 0; i < list.Count && cam == null; ++i)
		{
			UICamera c = list[i];
			if (c == null || !c.enabled) continue;
			if (go == fallThrough || c.cachedCamera == null || (c.cachedCamera.cullingMask & (1 << go.layer)) != 0) cam = c;
		}
		if (cam != null && go != fallThrough && (cam.eventReceiverMask.value & (1 << go.layer)) == 0) return false;

		currentCamera = cam != null ? cam.cachedCamera : null;
		lastHit = new RaycastHit();
		if (currentCamera != null)
		{
			Vector3 sp = currentCamera.WorldToScreenPoint(go.transform.position);
			lastTouchPosition = new Vector2(sp.x, sp.y);
			RaycastHit hit;
			if (go != fallThrough && Physics.Raycast(currentCamera.ScreenPointToRay(sp), out hit, currentCamera.farClipPlane, 1 << go.layer) && hit.collider.gameObject == go)
			{
				lastHit = hit;
			}
		}

		mPressed = go;
		Notify(go, "OnPress", true);
		if (mSelected != go)
		{
			GameObject previous = mSelected;
			mSelected = go;
			if (previous != null) Notify(previous, "OnSelect", false);
			Notify(go, "OnSelect", true);
		}
		return true;
	}

	/// The pressed finger moved by delta screen pixels: OnDrag(delta) to the object it pressed, as
	/// NGUI sends the drags of a touch to the object the touch pressed.
	public static void Drag(Vector2 delta)
	{
		lastTouchPosition += delta;
		Notify(mPressed, "OnDrag", delta);
	}

	/// The finger lifted: OnPress(false) to the pressed object and, for a tap (click), OnClick and,
	/// for a second tap within a quarter second, OnDoubleClick; a touch that was dragged clicks
	/// nothing, as NGUI's scroll views drop the click of a touch that moved.
	public static void Release(bool click)
	{
		GameObject go = mPressed;
		mPressed = null;
		Notify(go, "OnPress", false);
		if (!click) return;
		Notify(go, "OnClick", null);

		float now = Time.realtimeSinceStartup;
		if (mLastClicked == go && mLastClickTime >= 0f && now - mLastClickTime < 0.25f)
		{
			Notify(go, "OnDoubleClick", null);
			mLastClicked = null;
		}
		else
		{
			mLastClicked = go;
			mLastClickTime = now;
		}
	}

	/// Whether a touch on the object lands on a collider of its own that is on. A placeholder part
	/// with no collider (content never written) is taken to carry one, as its prefab would. Reads
	/// the colliders without adding any (GetComponent on a placeholder adds what it asks for).
	static bool ColliderOn(GameObject go)
	{
		Collider[] own = go.GetComponents<Collider>();
		for (int i = 0; i < own.Length; ++i)
		{
			if (own[i].enabled) return true;
		}
		return own.Length == 0 && go.m_IsPlaceholder;
	}

	/// A box collider as large as the screen in the interface's pixels (a window's backdrop) takes the
	/// touches on what lies under it, outside its own window (the backdrop's parent): the objects of a
	/// panel of lower depth, and of the same depth those made before it.
	static bool Covered(GameObject go)
	{
		bool after = false;
		foreach (GameObject cover in Engine.SceneObjects())
		{
			if (cover == go)
			{
				after = true;
				continue;
			}
			if (!cover.activeInHierarchy || (cover.transform.parent != null && go.transform.IsChildOf(cover.transform.parent))) continue;
			foreach (BoxCollider box in cover.GetComponents<BoxCollider>())
			{
				if (!box.enabled || box.size.x < Screen.width || box.size.y < Screen.height) continue;
				int under = PanelDepth(go), over = PanelDepth(cover);
				if (under < over || (under == over && after)) return true;
			}
		}
		return false;
	}

	/// The depth of the panel that draws the object (its nearest panel up the hierarchy); 0 for none.
	static int PanelDepth(GameObject go)
	{
		UIPanel panel = go.GetComponentInParent<UIPanel>();
		return panel != null ? panel.depth : 0;
	}

	static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy)
		{
			go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnEnable()
	{
		if (!list.Contains(this)) list.Add(this);
	}

	void Update()
	{
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].enabled)
			{
				if (list[i] == this) currentCamera = cachedCamera;
				break;
			}
		}
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}

// Stand-in for NGUI's UIViewport: fits the viewport of the camera on its object to the screen
// rectangle between two interface objects (topLeft and bottomRight) as the sourceCamera sees them.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	[SerializeField]
	float fullSize = 1f;

	[System.NonSerialized]
	Camera mCam;

	void Start()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate()
	{
		if (topLeft == null || bottomRight == null || sourceCamera == null || mCam == null) return;
		if (Screen.width <= 0 || Screen.height <= 0) return;
		Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
		Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
		Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
		float size = fullSize * rect.height;
		if (rect != mCam.rect) mCam.rect = rect;
		if (mCam.orthographicSize != size) mCam.orthographicSize = size;
	}
}

using UnityEngine;

/// <summary>
/// This script is required to perform proper scaling in the UI.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Orthographic Camera")]
[RequireComponent(typeof(Camera))]
public class UIOrthoCamera : MonoBehaviour
{
	Camera mCam;
	Transform mTrans;

	// Use this for initialization
	void Start ()
	{
		mCam = GetComponent<Camera>();
		mTrans = transform;
		mCam.orthographic = true;
	}

	// This approach makes pixel-perfect work with any resolution
	void Update ()
	{
		float y0 = mCam.rect.yMin * Screen.height;
		float y1 = mCam.rect.yMax * Screen.height;
		// Half the viewport height in pixels, scaled, gives one world unit per pixel. For example,
		// a 1080-pixel viewport at scale 1 gives 540.
		float aspect = (y1 - y0) * 0.5f * mTrans.lossyScale.y;

		if (!Mathf.Approximately(mCam.orthographicSize, aspect))
		{
			mCam.orthographicSize = aspect;
		}
	}
}

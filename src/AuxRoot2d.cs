/*
 * On awake, points the viewport's source camera and the anchor's UI camera at the main UI camera.
 */
using UnityEngine;

public class AuxRoot2d : MonoBehaviour {
	public UIViewport viewport;
	public UIAnchor anchor;
	public Transform container;
	public string uiLayerName;

	void Awake()
	{
		Camera targetCamera = UIManager.MainCamera;

		viewport.sourceCamera = targetCamera;
		anchor.uiCamera = targetCamera;
	}
}

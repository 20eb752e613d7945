using UnityEngine;

/// <summary>
/// NGUIテクスチャをスクロールさせる
/// </summary>
public class UITextureScroll : MonoBehaviour {

	[SerializeField]
	private UITexture tex;

	[SerializeField]
	private Vector2 scrollSpeed;
	void Awake()
	{

	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(tex == null)
		{
			return;
		}

		// Adds scrollSpeed each frame, so the speed is UV units per frame and depends on the frame
		// rate.
		tex.uvRect = new Rect(tex.uvRect.x + scrollSpeed.x,
			tex.uvRect.y + scrollSpeed.y, 
			tex.uvRect.width, 
			tex.uvRect.height);
	}

	void OnDestroy()
	{

	}
}

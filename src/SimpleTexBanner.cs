using UnityEngine;

public class SimpleTexBanner : MonoBehaviour
{
	public UITexture	_bannerTex;		// バナー用テクスチャ
	public UILabel		_txtInfo;		// テクスチャ上の文字

	// Use this for initialization
	void Awake()
	{
		// Hidden until the banner load shows it.
		this._bannerTex.enabled	= false;
		this._txtInfo.gameObject.SetActive( false );
	}

	// Update is called once per frame
	void Update()
	{
	}

	void OnDestroy()
	{
		// Stopped by name because it was started by its string name.
		StopCoroutine( "LoadBanner" );
	}

	public void Initialize( string texPath, string texName, string text )
	{
		// Game 内 Manager では Lifetime の問題で問題になる場合がある。
		// SingletonCoroutine を使いたい場合は Instance として現存させるか別の Coroutine との関連付けを検討。
		this._bannerTex.enabled = false;
		this._txtInfo.gameObject.SetActive( false );
		
		StartCoroutine( "LoadBanner", texName );
		
		// text must not be null; an empty text keeps the label's previous content.
		if( text.Length > 0 )
		{
			this._txtInfo.text = text;
		}
	}
	
	public void SetTextPosition( Vector2 pos )
	{
		Vector3 p = this._txtInfo.transform.localPosition;
		p.x = pos.x;
		p.y = pos.y;
		this._txtInfo.transform.localPosition = p;
	}
	
	public void SetTextColor( Color baseCol, Color effectCol )
	{
		this._txtInfo.color			= baseCol;
		this._txtInfo.effectColor	= effectCol;
	}
}

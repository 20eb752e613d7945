/*
 * When enabled with an Animation assigned, waits in a coroutine until that animation stops
 * playing. It then marks this object's UISprite widget and each sprite in tgtOtherSpriteList as
 * changed so they are redrawn.
 */
using UnityEngine;
using System.Collections;

// ガシャUIに再描画させるスクリプト
public class GashaBtnReDraw : MonoBehaviour
{
	// アニメーションに再描画を設定
	public Animation tgtAnimation;
	// Tweenに再描画を設定
	public TweenScale tgtTween;
	public UISprite[] tgtOtherSpriteList;


	/// <summary>
	/// Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		if(tgtAnimation!=null)
		{
			StartCoroutine(WaitAnimation());
		}
		else if(tgtTween)
		{
		}
	}

	IEnumerator	WaitAnimation()
	{
		while(true)
		{
			if(tgtAnimation.isPlaying)
			{
				yield return null;
			}
			else
			{
				break;
			}
		}
		Debug.Log("Redraw");
		UISprite _spr = transform.GetComponent<UISprite>();
		if(_spr!=null)
		{
			_spr.GetComponent<UIWidget>().MarkAsChanged();
		}

		if( tgtOtherSpriteList != null )
		{
			for( int i = 0; i < tgtOtherSpriteList.Length; ++i )
			{
				tgtOtherSpriteList[i].GetComponent<UIWidget>().MarkAsChanged();
			}
		}
	}
}

/*
 * Resizes UI widgets and transforms listed in the inspector to fit the screen. The first instance
 * to Start stores the screen-to-default ratio and the safe-area ratio in static fields, and all
 * later instances reuse them. Sizes also come from Screen, SafeArea and the per-object
 * DynamicCover.ScreenAreaInfo cache. With isAuto set, Start calls Resize once; otherwise a caller
 * must call it. Each list may be null, and null entries are skipped.
 */
using System;
using UnityEngine;

/// <summary>
/// 画面サイズに合わせて要素の大きさを変更するクラス
/// </summary>
class ScreenResize : MonoBehaviour
{
	[SerializeField]
	private UISprite[] resizeFullSpriteTarget = null;
	[SerializeField]
	private UIWidget[] resizeFixTarget = null;
	[SerializeField]
	private Transform[] scalingFixAddTarget = null;
	[SerializeField]
	private Transform[] scalingWidthTarget = null;
	[SerializeField]
	private UISprite[] resizeHeightSpriteTarget = null;
	[SerializeField]
	private UISprite[] resizeWidthSpriteTarget = null;
	[SerializeField]
	private UISprite[] addSafeAreaHeightSpriteTarget = null;
	[SerializeField]
	private GameObject[] resizeWidthChildSprite = null;
	[SerializeField]
	private UIWidget[] resizeWidthTarget = null;
	[SerializeField]
	private bool isAuto = true;

	void Start()
	{
		// The flag is static, so the ratios reflect the screen at the first Start and are not
		// recomputed for later instances.
		if( !initFlg )
		{
			initFlg = true;
			areaRatio = new Vector2( Screen.width / SafeArea.DefaultScreenAreaSize.x, Screen.height / SafeArea.DefaultScreenAreaSize.y );
			safeAreaRatio = SafeArea.GetSafeAreaRatio();
		}

		if (isAuto)
		{
			Resize();
		}
	}

	/// <summary>
	/// リサイズ
	/// </summary>
	public void Resize()
	{
		// Resize is not idempotent, because AddSafeAreaHeight and ResizeFixAdd add to the current
		// height and scale, so a second call grows them again. A widget listed twice ends with the
		// value from the later step in this order.
		ResizeFix( resizeFixTarget );
		ResizeFixAdd( scalingFixAddTarget );
		ResizeFull( resizeFullSpriteTarget );
		AddSafeAreaHeight( addSafeAreaHeightSpriteTarget );
		ResizeHeight( resizeHeightSpriteTarget );
		ResizeWidth( scalingWidthTarget );
		ResizeWidth( resizeWidthSpriteTarget );
		ResizeWidth( resizeWidthChildSprite );
		ResizeWidth( resizeWidthTarget );
	}

	private void AddSafeAreaHeight<TARGET>( TARGET[] target ) where TARGET : UIWidget
	{
		if ( target == null )
		{
			return;
		}
		
		Vector2 ratio = DynamicCover.ScreenAreaInfo.Cache( gameObject ).realRatio;
		// The safe-area height is scaled by the cached realRatio and truncated to an int before it
		// is added.
		int addSafeArea = ( int )( SafeArea.GetSafeArea().y * ratio.y );
		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}
			t.height = t.height + addSafeArea;
		}
	}
	
	/// <summary>
	/// 画面サイズに合わせて伸ばす
	/// </summary>
	/// <param name="target"></param>
	private void ResizeFull<TARGET>( TARGET[] target ) where TARGET : UIWidget
	{
		if ( target == null )
		{
			return;
		}

		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}
				
			t.height = Screen.height;
			t.width = Screen.width;
		}
	}
	
	/// <summary>
	/// 自分の持つ縦横比に合わせて縮小・拡大する
	/// </summary>
	/// <param name="target">リサイズ対象</param>
	private void ResizeFix<TARGET>( TARGET[] target ) where TARGET : UIWidget
	{
		if ( target == null )
		{
			return;
		}

		Vector2 manualSize = DynamicCover.ScreenAreaInfo.Cache( gameObject ).manualSize;
		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}

			// 比率計算
			float ratio = ( float )t.width / ( float )t.height;

			// 高さより計算
			float height = manualSize.y;
			// Example: a 200×100 widget (ratio 2) with manualSize 1000×600 gets height 600 and
			// width 1200. That exceeds 1000, so height drops by 200/2 to 500 and width becomes
			// 1000.
			float width = height * ratio;
			
			// 高さから計算したら大きくなりすぎる場合は幅から計算
			if ( width > manualSize.x )
			{
				height -= ( width - manualSize.x ) / ratio;
			}

			// 数値設定
			t.height = ( int )Math.Ceiling( height );
			// Width is recomputed from the rounded-up height so that the aspect ratio survives the
			// Ceiling.
			t.width = ( int )Math.Ceiling( t.height * ratio );
		}
	}

	private void ResizeFixAdd( Transform[] target )
	{
		if ( target == null )
		{
			return;
		}
		
		// The larger of the two safe-area ratio components is added to both the x and y scale; z
		// is left as it is.
		float ratio = safeAreaRatio.x > safeAreaRatio.y ? safeAreaRatio.x : safeAreaRatio.y;
		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}

			t.localScale= new Vector3( t.localScale.x + ratio, t.localScale.y + ratio, t.localScale.z );
		}
	}

	private void ResizeWidth( GameObject[] target )
	{
		if ( target == null )
		{
			return;
		}

		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}
			
			// GetComponentsInChildren without includeInactive skips inactive sprites, so only
			// active UISprites under each object get the width.
			ResizeWidth( t.GetComponentsInChildren< UISprite >() );
		}
	}

	private void ResizeWidth( Transform[] target )
	{
		if ( target == null )
		{
			return;
		}

		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}
			
			// Only the x scale is set, to the screen-to-default width ratio, so repeated calls
			// give the same result.
			t.localScale = new Vector3( areaRatio.x, t.localScale.y, t.localScale.z );
		}
	}

	private void ResizeHeight<TARGET>( TARGET[] target ) where TARGET : UIWidget
	{
		if ( target == null )
		{
			return;
		}

		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}
			
			// Height becomes manualSize.y rounded up; width is kept.
			t.height = ( int )Math.Ceiling( DynamicCover.ScreenAreaInfo.Cache( gameObject ).manualSize.y );
		}
	}

	private void ResizeWidth<TARGET>( TARGET[] target ) where TARGET : UIWidget
	{
		if ( target == null )
		{
			return;
		}

		foreach ( var t in target )
		{
			if ( t == null )
			{
				continue;
			}
			
			t.width = ( int )Math.Ceiling( DynamicCover.ScreenAreaInfo.Cache( gameObject ).manualSize.x );
		}
	}

	/// <summary>
	/// 初期化が一度でもされたかどうかのフラグ
	/// </summary>
	private static bool initFlg = false;
	/// <summary>
	/// 現在の解像度と基準解像度の比率
	/// </summary>
	private static Vector2 areaRatio = new Vector2( 1, 1 );
	/// <summary>
	/// セーフエリアの比率
	/// </summary>
	private static Vector2 safeAreaRatio = new Vector2( 0, 0 );
}

using System;
using UnityEngine;

/// <summary>
/// One entry in the quantity drum. Index is what the picker reads back to know which entry was
/// chosen.
/// </summary>
public class GoodsDrumrollContainer : MonoBehaviour
{
	#region Serialize
	
	[SerializeField]
	private UILabel title;						// アイテム名ラベル
	
	[SerializeField]
	private UILabel num;						// 個数
	
	[SerializeField]
	private UITexture useItem;					// 使用アイテム

	[SerializeField]
	private GameObject buyCpHint;				// 購入CP表示フラグ

	#endregion
	#region private

	private int index;

	#endregion
	#region property

	public int Index {
		get { return index; }
	}

	#endregion
	#region public

	/// <summary>
	/// アイテムをセットアップ
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="itemID">Item I.</param>
	/// <param name="num">Number.</param>
	/// <param name="index">Index.</param>
	public void Setup ( string title, int itemID, int num, int index ) {
		this.title.text = title;
		this.num.text   = num.ToString();
		this.index      = index;
		TextureLoader.SetID( useItem, TextureUtil.Path.ITEM_ICON, itemID );
		// The item variant hides the parent of buyCpHint, so the whole paid-currency hint group
		// stays off.
		buyCpHint.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// CP購入用
	/// </summary>
	/// <param name="title">Title.</param>
	/// <param name="num">Number.</param>
	/// <param name="index">Index.</param>
	/// <param name="isBuyCp">If set to <c>true</c> is buy cp.</param>
	public void Setup( string title, int num, int index, bool isBuyCp ) {
		this.title.text = title;
		this.num.text   = num.ToString();
		this.index      = index;
		buyCpHint.SetActive( isBuyCp );
		useItem.gameObject.SetActive( false );
	}

	#endregion

}

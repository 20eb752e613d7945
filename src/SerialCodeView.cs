/*
 * Builds the serial code screen's top and bottom menu bars on Start and passes closeAction as the
 * back handler, so closeAction must be set before Start.
 */
using UnityEngine;

public class SerialCodeView : MonoBehaviour
{
	public System.Action closeAction;
	[SerializeField]
	private Transform topMenuParent;
	[SerializeField]
	private Transform bottomMenuParent;

	//---------------------------------------
	void Start()
	{
		// メニューバーの生成
		MenuBarManager.CreateMenuBar(this.topMenuParent, this.bottomMenuParent,
			Localization.Get("SERIAL_CODE_TITLE"),			// タイトル
			Localization.Get("TOP_BAR_SUB_MESSAGE_SERIALCODE"),	// サブタイトル
			this.closeAction,
			null,
			0
		);
	}
}

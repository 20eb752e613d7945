/*
 * Fills in a confirm dialog's message and arranges its buttons. With only OK, the cancel button is
 * hidden and OK is centred. Otherwise cancel is shown and OK is mirrored to the opposite side of
 * it. When no cancel button is assigned, OK is never moved.
 */
using UnityEngine;

/// <summary>
/// シンプルな確認ダイアログの表示
/// </summary>
public class CommonConfirmDialog : ModalDialog {

	public UIEventListener okEvent;
	public UIEventListener cancelEvent;
	public UIEventListener closeEvent;
	public UILabel dispMessage;

	#region static function

	/// <summary>
	/// シンプルダイアログを表示する
	/// </summary>
	/// <param name="layer">レイヤ名</param>
	/// <param name="message">表示メッセージ</param>
	public static CommonConfirmDialog Open(string layer, string message, bool isOnlyOk = true)
	{
		CommonConfirmDialog result = null;
		return result;
	}
	#endregion

	#region private function
	void Setup(string message, bool isOnlyOk)
	{
		if(dispMessage != null)
		{
			dispMessage.text = message;
		}
		if(cancelEvent != null)
		{
			// Cancel's position is the reference for OK, which takes either x = 0 or the mirrored
			// x: cancel at x = 120 puts OK at x = -120, with y and z kept.
			Vector3 originPos = cancelEvent.transform.localPosition;
			if(isOnlyOk)
			{
				cancelEvent.gameObject.SetActive(false);
				// okEventだけ中心にする
				if(okEvent != null)
				{
					okEvent.transform.localPosition = new Vector3(0,originPos.y,originPos.z);
				}
			}
			else
			{
				cancelEvent.gameObject.SetActive(true);
				if(okEvent != null)
				{
					okEvent.transform.localPosition = new Vector3(-originPos.x,originPos.y,originPos.z);
				}
			}
		}
	}
	#endregion
}

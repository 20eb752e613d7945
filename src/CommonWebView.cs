using System;
using UnityEngine;

/// <summary>
/// 共通WebViewウィンドウの生成
/// </summary>
public static class CommonWebView
{
	/// <summary>
	/// Opens the common web-view window (WebViewWin) on url with the given title and moves it to
	/// the named layer. closeAction runs when the window is destroyed, whichever way it closes.
	/// </summary>
	public static void Create(string url, string title, string layer, Action closeAction)
	{
		WebViewWin.Open(title, url, null, closeAction);
		WebViewWin win = SingletonBase<WebViewWin>.Instance;
		if (win != null && !string.IsNullOrEmpty(layer))
		{
			win.gameObject.SetLayerRecrusively(LayerMask.NameToLayer(layer));
		}
	}
}

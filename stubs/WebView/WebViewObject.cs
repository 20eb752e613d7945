// Stand-in for the web-view plug-in's WebViewObject component (a native browser view laid over
// the game). No page is fetched or shown: the component keeps what it was asked to show (URL or
// HTML, margins, visibility).
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	private Action<string> callback;
	private string url;
	private string html;
	private bool visibility;
	private int marginLeft;
	private int marginTop;
	private int marginRight;
	private int marginBottom;

	public void Init(string cb, Action<string> callback)
	{
		this.callback = callback;
	}

	public void LoadURL(string url)
	{
		this.url = url;
		this.html = null;
	}

	public void LoadData(string data, string mimeType, string encoding)
	{
		this.html = data;
		this.url = null;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		marginLeft = left;
		marginTop = top;
		marginRight = right;
		marginBottom = bottom;
	}

	public void SetVisibility(bool v)
	{
		visibility = v;
	}
}

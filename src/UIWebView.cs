/*
 * Fits a WebViewObject's native view over this widget's screen rectangle by turning the widget's
 * world corners into pixel margins around the camera. It then runs a pending request or loads
 * showURL. Enabling and disabling the widget shows and hides the view.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(WebViewObject))]
public class UIWebView : UIWidget
{
    public string showURL = string.Empty;

    /// <summary>
    /// Set by OpenRequest or LoadHTML and run once in OnInit, where it takes priority over showURL;
    /// a request set after init is not run here.
    /// </summary>
    public Action request;

    // WebView用コンポーネント。
    private WebViewObject cachedWebView;
    /// <summary>
    /// Fetched lazily and cached, so the component lookup runs only until it returns a component.
    /// </summary>
    private WebViewObject myWebView {
        get {
            if (cachedWebView == null) {
                cachedWebView = GetComponent<WebViewObject>();
            }
            return cachedWebView;
        }
    }

    static Action<string> tlp;

    protected override void OnInit()
	{
		base.OnInit();
        
        // Without a WebViewObject or an anchor camera, no margins are set and nothing is loaded.
        if(myWebView != null && anchorCamera != null) {
            float cX = anchorCamera.pixelWidth / 2.0f;
            float cY = anchorCamera.pixelHeight / 2.0f;

            // worldCorners[1] is the top-left corner and worldCorners[3] the bottom-right. With a
            // 1136x640 camera (aspect 1.775) and corners (-0.5, 0.5) and (0.5, -0.5), the margins
            // work out to left 408, top 160, right 408, bottom 160.
            float x = cX + cX * worldCorners[1].x / anchorCamera.aspect;
            float y = cY - cY * worldCorners[1].y;
            float w = anchorCamera.pixelWidth - (cX + cX * worldCorners[3].x  / anchorCamera.aspect);
            float h = anchorCamera.pixelHeight - (cY - cY * worldCorners[3].y);

            myWebView.Init("", (string msg) => { });
            // Negative margins, from a widget reaching past the screen edge, are raised to 0.
            myWebView.SetMargins(
                Mathf.Max(0, (int)x), Mathf.Max(0, (int)y), Mathf.Max(0, (int)w), Mathf.Max(0, (int)h));

            if(request != null) {
                request.Invoke();
            }
            else if(showURL.IsNullOrEmpty() == false) {
                myWebView.LoadURL(showURL);
                myWebView.SetVisibility(true);
            }
        }
	}

	protected override void OnEnable()
	{
		base.OnEnable();
        // Only visibility changes here; the page stays loaded.
        if(myWebView != null) {
            myWebView.SetVisibility(true);
        }
	}
	protected override void OnDisable()
	{
		base.OnDisable();
        if (myWebView != null) {
            myWebView.SetVisibility(false);
        }
    }

    // URLを開く
    public void OpenRequest(string url)
    {
        // Only stores the action; the URL loads, and showURL is updated, when OnInit runs it.
        request = () =>
        {
            showURL = url;
            myWebView.LoadURL(url);
            myWebView.SetVisibility(true);
        };
    }
    public void LoadHTML(string htmlText)
    {
        request = () =>
        {
            myWebView.LoadData(htmlText, "text/html", "utf-8");
            myWebView.SetVisibility(true);
        };
    }
}

/*
 * Opens URLs through a Java plugin object obtained from the current activity, and defines two
 * exception types, one of which also carries an HTTP status code.
 */
using System;
using UnityEngine;
using System.Security;

public class ExternalBrowser
{
	private static AndroidJavaObject sm_AndroidPlugin = null;

	/// <summary>
	/// Built on first access from the current activity and cached in sm_AndroidPlugin, so every
	/// later call reuses the same Java object.
	/// </summary>
	static private AndroidJavaObject AndroidPlugin
	{
		get{
			if( sm_AndroidPlugin == null){
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject context = player.GetStatic<AndroidJavaObject>("currentActivity");
				AndroidJavaClass externalBrowserInterfaceClass = new AndroidJavaClass("com.dorbetor.lanvania.heaven.ExternalBrowserInterface");
				sm_AndroidPlugin = externalBrowserInterfaceClass.CallStatic<AndroidJavaObject>("instance",context);
			}
			return sm_AndroidPlugin;
		}
	}

	/// <summary>
	/// Returns true whatever the Java call does, so callers cannot use the result to detect a
	/// failed open.
	/// </summary>
	public static bool OpenURL(string url)
	{
		AndroidPlugin.Call("openURL", url);
		return true;
	}

	public static bool CanOpenURL(string url)
	{
		//うまくテストできないので常に表示する
		return true;
	}

	public static void LaunchAppDownloadPage()
	{
		// Builds a market: URI from the bundle identifier, so the store page opened is this app's
		// own listing.
		string url = "market://details?id=" + BundleVersion.GetBundleIdentifier();

		OpenURL(url);
	}
}

namespace HTTP
{
	public class HTTPException : System.Exception
    {
        public HTTPException(string message)
            : base(message)
        {
        }
    }
}

public class StatusCodeException : System.Exception
{
	/// <summary>
	/// Holds the status code supplied when the exception was thrown, so handlers can branch on it.
	/// </summary>
	public System.Net.HttpStatusCode statusCode;
	public StatusCodeException(string msg,System.Net.HttpStatusCode stCode )
		: base(msg)
	{
		statusCode = stCode;
	}
}

/*
 * Runs the Twitter authorization flow through one lazily created shared instance. It requests an
 * auth URL, shows it in a web view, and when the last callback passed to WebViewWin.Open fires, it
 * checks the result and reports true or false to the stored callback. If the URL request fails,
 * nothing further happens and the callback is never called.
 */
using UnityEngine;
using System;

public class TwitterAuthorization : TwitterBase
{
	static TwitterAuthorization inst;
	System.Action<bool> ResultAction;

	public static TwitterAuthorization Inst {
		get {
			if (inst == null) {
				inst = new TwitterAuthorization();
			}

			return inst;
		}
	}

	public static void AuthorizationStart( System.Action<bool> resultAction )
	{
		Inst.Start (resultAction);
	}

	void Start( System.Action<bool> resultAction )
	{
		// Stored on the shared instance, so a second start replaces the callback of any earlier
		// one.
		ResultAction = resultAction;
		GetAuthURL((string authURL) => {
			WebViewWin.Open(Localization.Get("TWITTER_TITLE"), authURL, null,
			                () => {
				AuthorizationCheck();
			});
		});
	}

	void AuthorizationCheck()
	{
		GetAuthResult((bool success) => {
			if (success) {
                UserMissionVarious();
                if (ResultAction != null) ResultAction(true);
			} else {
				if( ResultAction != null ) ResultAction(false);
			}
		});
	}

	bool GetAuthURL(System.Action<string> onFinished)
	{
		return Request(
			SnsSNSAuthRequest.Create(),
			(bool success, ServerWebResponse response) =>
			{
				if (success)
				{
					SnsSNSAuthResponse Response = response as SnsSNSAuthResponse;
					if (Response != null)
					{
						if (onFinished != null) onFinished(Response.auth_url);
					}
				}
			}, true);
	}
}

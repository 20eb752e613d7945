/*
 * Builds the banner popup display check request, which sends a list of popup ids. Create stores
 * the array reference as given. RequestFactory_Common turns each element into its own "popup_id"
 * form field when the request is built, so changes made to the array after Create show up in the
 * post.
 */
using System;
using UnityEngine;

public class GameBannerPopupCheckDisplayRequest : ServerWebRequestFunctions
{
	public Int32[] popup_id;

	private GameBannerPopupCheckDisplayRequest(
		Int32[] popup_id
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.popup_id = popup_id;
	}

	public static GameBannerPopupCheckDisplayRequest Create(
		Int32[] popup_id
	)
	{
		return new GameBannerPopupCheckDisplayRequest(
			popup_id
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/BannerPopupCheckDisplay.do";
		WWWForm form = new WWWForm();
		// A null or empty array adds no field, and the form is posted with no popup_id at all.
		if (popup_id != null && 0 < popup_id.Length)
		{
			// The same key repeats once per element, in array order. For example, {3, 7} posts
			// popup_id=3 and then popup_id=7.
			for (int i = 0; i < popup_id.Length; ++i)
			{
				form.AddField("popup_id", popup_id[i].ToString());
			}
		}
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameBannerPopupCheckDisplay", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameBannerPopupCheckDisplayResponse();
	}
}

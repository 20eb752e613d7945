/*
 * Builds a form POST to atom/AtomInvite.do carrying a campaign id and a platform number. Create
 * stores both values and registers this instance's RequestFactory and ResponseFactory as the base
 * class delegates. RequestFactory reads NetworkContext.baseURL and hands off to
 * RequestFactory_Common. That method packs the fields into a WWWForm and wraps it in a
 * ServerWebRequest that needs a session and targets the SIM server.
 */
using UnityEngine;

public class AtomAtomInviteRequest : ServerWebRequestFunctions
{
	public string campaign_id;

	public int platform;

	/// <summary>
	/// Private, so every instance comes through Create; the delegates set here are bound to this
	/// instance, so its public fields are what the built request carries.
	/// </summary>
	private AtomAtomInviteRequest(string campaign_id, int platform)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.campaign_id = campaign_id;
		this.platform = platform;
	}

	public static AtomAtomInviteRequest Create(string campaign_id, int platform)
	{
		return new AtomAtomInviteRequest(campaign_id, platform);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Plain concatenation adds no separator, so stBaseURL must already end in a slash.
		string stURL = stBaseURL + "atom/AtomInvite.do";
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("campaign_id", campaign_id);
		// The fields are read here, at build time, so edits made after Create still go out;
		// platform 3 is sent as the text "3".
		wWWForm.AddField("platform", platform.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AtomAtomInvite", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new AtomAtomInviteResponse();
	}
}

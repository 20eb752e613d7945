/*
 * Builds a form POST to chat/ChatEntry.do carrying one alliance id. Create stores the id and
 * registers the factories. RequestFactory supplies NetworkContext.baseURL to
 * RequestFactory_Common, which puts the id in a WWWForm. The resulting ServerWebRequest needs a
 * session and is bound to the SIM server, even though its path is under chat/.
 */
using UnityEngine;

public class ChatChatEntryRequest : ServerWebRequestFunctions
{
	public int alliance_id;

	private ChatChatEntryRequest(int alliance_id)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.alliance_id = alliance_id;
	}

	public static ChatChatEntryRequest Create(int alliance_id)
	{
		return new ChatChatEntryRequest(alliance_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "chat/ChatEntry.do";
		WWWForm wWWForm = new WWWForm();
		// An alliance_id of 12 is sent as "12".
		wWWForm.AddField("alliance_id", alliance_id.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "ChatChatEntry", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The base URL is read on each call rather than at Create, so a change to
		// NetworkContext.baseURL in between is picked up.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new ChatChatEntryResponse();
	}
}

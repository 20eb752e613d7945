/*
 * Sends a chat message, with its category and channel, to chat/Chat.do. Unlike the other requests
 * in this document it is built on NetworkContext.chatURL and tagged SERVER_TYPE.CHAT. Otherwise
 * the flow is the same: Create stores the values and registers the factories, and RequestFactory
 * supplies the base URL. RequestFactory_Common then packs the three fields into a WWWForm inside a
 * ServerWebRequest that needs a session.
 */
using UnityEngine;

public class ChatChatRequest : ServerWebRequestFunctions
{
	public string category;

	public string message;

	public int channel;

	private ChatChatRequest(string category, string message, int channel)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.category = category;
		this.message = message;
		this.channel = channel;
	}

	public static ChatChatRequest Create(string category, string message, int channel)
	{
		return new ChatChatRequest(category, message, channel);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "chat/Chat.do";
		WWWForm wWWForm = new WWWForm();
		// category and message are passed exactly as given, with no trimming or length check in
		// this code; only channel is converted, so 4 becomes "4".
		wWWForm.AddField("category", category);
		wWWForm.AddField("message", message);
		wWWForm.AddField("channel", channel.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "ChatChat", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.CHAT
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Uses chatURL, read at call time, where every other request in this document uses
		// baseURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.chatURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new ChatChatResponse();
	}
}

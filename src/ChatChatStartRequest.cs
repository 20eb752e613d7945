/*
 * Sends a key string to the chat server's start endpoint. Create wraps the private constructor,
 * which stores the key and registers RequestFactory and ResponseFactory as the inherited
 * delegates. RequestFactory passes NetworkContext.chatURL into RequestFactory_Common, which builds
 * the URL and a one-field form and returns a ServerWebRequest with sessionExist true and
 * SERVER_TYPE.CHAT.
 */
using UnityEngine;
public class ChatChatStartRequest : ServerWebRequestFunctions
{
	public string key; // entryInfoで取得したkey

	private ChatChatStartRequest(string key)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.key = key;
	}

	public static ChatChatStartRequest Create(string key)
	{
		return new ChatChatStartRequest(key);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "chat/ChatStart.do";
		WWWForm wwwform = new WWWForm();
		// The key is added exactly as stored, with no trimming and no check for an empty value.
		wwwform.AddField("key", this.key);
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "ChatChatStart", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.CHAT
		};
	}

	/// <summary>
	/// This overload fixes the base URL; a caller that needs another base can call
	/// RequestFactory_Common directly.
	/// </summary>
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.chatURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new ChatChatStartResponse();
	}
}

/*
 * Builds the chat-server request that lists group rooms and takes no parameters. Create runs the
 * private constructor, which only registers RequestFactory and ResponseFactory in the inherited
 * delegate fields. RequestFactory supplies NetworkContext.chatURL, and RequestFactory_Common
 * appends the endpoint path and returns a ServerWebRequest with sessionExist true and
 * SERVER_TYPE.CHAT, whose response object comes from ResponseFactory.
 */
using UnityEngine;
public class ChatChatGroupRoomListRequest : ServerWebRequestFunctions
{
	private ChatChatGroupRoomListRequest()
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
	}

	public static ChatChatGroupRoomListRequest Create()
	{
		return new ChatChatGroupRoomListRequest();
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "chat/ChatGroupRoomList.do";
		// No fields are added, so the form is sent empty.
		WWWForm wwwform = new WWWForm();
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "ChatChatGroupRoomList", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.CHAT
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.chatURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Each call returns a new response instance, not a shared one.
		return new ChatChatGroupRoomListResponse();
	}
}

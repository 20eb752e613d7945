/*
 * Builds the chat-server request that sends a channel number and a password. Create calls the
 * private constructor, which stores both values and puts RequestFactory and ResponseFactory into
 * the inherited delegate fields. RequestFactory passes NetworkContext.chatURL to
 * RequestFactory_Common, which appends the endpoint path, adds both values as form fields and
 * returns a ServerWebRequest with sessionExist true and SERVER_TYPE.CHAT.
 */
using UnityEngine;
public class ChatChatGroupRoomJoinRequest : ServerWebRequestFunctions
{
	public int channel; // チャンネル。新規発行の場合は0。

	public string password; // パスワード

	private ChatChatGroupRoomJoinRequest(int channel, string password)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.channel = channel;
		this.password = password;
	}

	public static ChatChatGroupRoomJoinRequest Create(int channel, string password)
	{
		return new ChatChatGroupRoomJoinRequest(channel, password);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is joined with no separator, so stBaseURL must already end with a slash.
		string url = stBaseURL + "chat/ChatGroupRoomJoin.do";
		WWWForm wwwform = new WWWForm();
		// The int is sent as decimal text, so a channel of 0 goes out as "0".
		wwwform.AddField("channel", this.channel.ToString());
		wwwform.AddField("password", this.password);
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "ChatChatGroupRoomJoin", funcs)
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
		return new ChatChatGroupRoomJoinResponse();
	}
}

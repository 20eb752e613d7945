/*
 * Sends a message ID to the chat server's report endpoint. The private constructor, reached
 * through Create, stores the ID and registers RequestFactory and ResponseFactory in the inherited
 * delegate fields. RequestFactory supplies NetworkContext.chatURL, and RequestFactory_Common
 * appends the path, adds the ID as a form field and returns a ServerWebRequest with sessionExist
 * true and SERVER_TYPE.CHAT.
 */
using UnityEngine;
public class ChatChatUnfairReportRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Held as a long, so IDs beyond the int range are kept whole.
	/// </summary>
	public long uniq_id; // 不正報告するメッセージのID

	private ChatChatUnfairReportRequest(long uniq_id)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
	}

	public static ChatChatUnfairReportRequest Create(long uniq_id)
	{
		return new ChatChatUnfairReportRequest(uniq_id);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "chat/ChatUnfairReport.do";
		WWWForm wwwform = new WWWForm();
		// The long becomes decimal text, so an ID of 123456789012 is sent as "123456789012".
		wwwform.AddField("uniq_id", this.uniq_id.ToString());
		return new ServerWebRequest(url, wwwform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "ChatChatUnfairReport", funcs)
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
		return new ChatChatUnfairReportResponse();
	}
}

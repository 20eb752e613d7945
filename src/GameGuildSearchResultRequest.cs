using UnityEngine;

/// <summary>
/// Posts a nine-field search form to game/GuildSearchResult.do and supplies a
/// GameGuildSearchResultResponse for the reply. Create passes every value through the private
/// constructor, which stores them in public fields and registers RequestFactory and ResponseFactory
/// with the base class delegates. The fields are read only when RequestFactory runs and hands
/// NetworkContext.baseURL to RequestFactory_Common, which adds them to the form in declaration
/// order.
/// </summary>
public class GameGuildSearchResultRequest : ServerWebRequestFunctions
{
	public string name;


	public int title;


	public int condition;


	public int policy;


	public int approve;


	public int chat_limit;


	public int start;


	public int end;


	public int rec_sch;


	/// <summary>
	/// The nine arguments are copied one-to-one into the public fields. Changing a field after
	/// Create changes what is later posted.
	/// </summary>
	private GameGuildSearchResultRequest(string name, int title, int condition, int policy, int approve, int chat_limit, int start, int end, int rec_sch)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildSearchResultRequest.ResponseFactory);
		this.name = name;
		this.title = title;
		this.condition = condition;
		this.policy = policy;
		this.approve = approve;
		this.chat_limit = chat_limit;
		this.start = start;
		this.end = end;
		this.rec_sch = rec_sch;
	}


	public static GameGuildSearchResultRequest Create(string name, int title, int condition, int policy, int approve, int chat_limit, int start, int end, int rec_sch)
	{
		return new GameGuildSearchResultRequest(name, title, condition, policy, approve, chat_limit, start, end, rec_sch);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildSearchResult.do";
		WWWForm wWWForm = new WWWForm();
		// name is added as given, with no null check or trimming. The eight int fields that follow
		// are each sent as decimal text.
		wWWForm.AddField("name", this.name);
		wWWForm.AddField("title", this.title.ToString());
		wWWForm.AddField("condition", this.condition.ToString());
		wWWForm.AddField("policy", this.policy.ToString());
		wWWForm.AddField("approve", this.approve.ToString());
		wWWForm.AddField("chat_limit", this.chat_limit.ToString());
		// start and end are passed through unchecked; nothing here requires start to be at most
		// end, or either to be non-negative.
		wWWForm.AddField("start", this.start.ToString());
		wWWForm.AddField("end", this.end.ToString());
		wWWForm.AddField("rec_sch", this.rec_sch.ToString());
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildSearchResult", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}


	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}


	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildSearchResultResponse();
	}
}

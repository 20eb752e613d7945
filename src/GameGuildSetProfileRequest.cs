using UnityEngine;

/// <summary>
/// Posts a seven-field form to game/GuildSetProfile.do and supplies a GameGuildSetProfileResponse
/// for the reply. The private constructor stores the two strings and five ints in public fields and
/// registers RequestFactory and ResponseFactory with the base class delegates. RequestFactory later
/// passes NetworkContext.baseURL to RequestFactory_Common, which builds the form in field order and
/// wraps it in a ServerWebRequest.
/// </summary>
public class GameGuildSetProfileRequest : ServerWebRequestFunctions
{
	public string name;


	public int title;


	public int condition;


	public int policy;


	public int approve;


	public int chat_limit;


	public string comment;


	/// <summary>
	/// Six of these parameters (name, title, condition, policy, approve and chat_limit) also appear
	/// in GameGuildSearchResultRequest and are posted under the same form keys there. Here, comment
	/// takes the place of that class's start, end and rec_sch.
	/// </summary>
	private GameGuildSetProfileRequest(string name, int title, int condition, int policy, int approve, int chat_limit, string comment)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildSetProfileRequest.ResponseFactory);
		this.name = name;
		this.title = title;
		this.condition = condition;
		this.policy = policy;
		this.approve = approve;
		this.chat_limit = chat_limit;
		this.comment = comment;
	}


	public static GameGuildSetProfileRequest Create(string name, int title, int condition, int policy, int approve, int chat_limit, string comment)
	{
		return new GameGuildSetProfileRequest(name, title, condition, policy, approve, chat_limit, comment);
	}


	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string requestURL = stBaseURL + "game/GuildSetProfile.do";
		WWWForm wWWForm = new WWWForm();
		// name and comment are the only string fields and go in unconverted. The five ints are
		// sent as decimal text, so a chat_limit of 10 is posted as "10".
		wWWForm.AddField("name", this.name);
		wWWForm.AddField("title", this.title.ToString());
		wWWForm.AddField("condition", this.condition.ToString());
		wWWForm.AddField("policy", this.policy.ToString());
		wWWForm.AddField("approve", this.approve.ToString());
		wWWForm.AddField("chat_limit", this.chat_limit.ToString());
		wWWForm.AddField("comment", this.comment);
		return new ServerWebRequest(requestURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildSetProfile", funcs)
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
		return new GameGuildSetProfileResponse();
	}
}

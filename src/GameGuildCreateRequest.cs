/*
 * Builds the POST request that creates a guild from a name, a comment and five integer settings.
 * Create passes all seven values to the private constructor, which stores them and registers
 * RequestFactory and ResponseFactory with the base class. When the request is built,
 * RequestFactory_Common adds the two strings unchanged and formats the five ints with ToString,
 * posting all seven to the GuildCreate endpoint under NetworkContext.baseURL.
 */
using UnityEngine;

public class GameGuildCreateRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Unlike the int settings, the two string fields go into the form without any conversion.
	/// </summary>
	public string name;

	public int title;

	public int condition;

	public int policy;

	public int approve;

	public int chat_limit;

	public string comment;

	/// <summary>
	/// Seven positional parameters, five of them int; Create forwards them in the same order, so
	/// callers must match that order exactly.
	/// </summary>
	private GameGuildCreateRequest(string name, int title, int condition, int policy, int approve, int chat_limit, string comment)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(GameGuildCreateRequest.ResponseFactory);
		this.name = name;
		this.title = title;
		this.condition = condition;
		this.policy = policy;
		this.approve = approve;
		this.chat_limit = chat_limit;
		this.comment = comment;
	}

	public static GameGuildCreateRequest Create(string name, int title, int condition, int policy, int approve, int chat_limit, string comment)
	{
		return new GameGuildCreateRequest(name, title, condition, policy, approve, chat_limit, comment);
	}

	public ServerWebRequest RequestFactory_Common(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/GuildCreate.do";
		// Fields are added in the order name, title, condition, policy, approve, chat_limit,
		// comment.
		WWWForm requestForm = new WWWForm();
		// Passed straight to AddField with no trimming or length check on the client side.
		requestForm.AddField("name", this.name);
		requestForm.AddField("title", this.title.ToString());
		requestForm.AddField("condition", this.condition.ToString());
		requestForm.AddField("policy", this.policy.ToString());
		requestForm.AddField("approve", this.approve.ToString());
		// For example, chat_limit 0 is posted as "0" and not omitted, because every field is
		// always added.
		requestForm.AddField("chat_limit", this.chat_limit.ToString());
		// The comment is posted as given; an empty string still produces a field.
		requestForm.AddField("comment", this.comment);
		return new ServerWebRequest(url, requestForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGuildCreate", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerWebRequestFunctions.ServerResponseDelegate rspDelegate, ServerWebRequestFunctions.ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// The base URL comes from NetworkContext at the moment the base class invokes this
		// delegate.
		return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameGuildCreateResponse();
	}
}

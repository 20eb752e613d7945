/*
 * Sends an id and a count to the game/CardCombineEnergyExec.do endpoint. Create calls the private
 * constructor, which registers RequestFactory and ResponseFactory as the base class delegates and
 * stores both values. When RequestFactory is invoked, it passes NetworkContext.baseURL to
 * RequestFactory_Common, which builds the form and the ServerWebRequest.
 */
using UnityEngine;

public class GameCardCombineEnergyExecRequest : ServerWebRequestFunctions
{
	public int id;
	public int num; //!< * Кол-во

	/// <summary>
	/// The constructor is private, so code outside the class must go through Create.
	/// </summary>
	private GameCardCombineEnergyExecRequest(int id, int num)
	{
		this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		this.RespFactoryDelegate = ResponseFactory;

		this.id = id;
		this.num = num;
	}
	public static GameCardCombineEnergyExecRequest Create(int id, int num)
	{
		return new GameCardCombineEnergyExecRequest(id, num);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path is appended by plain concatenation, so stBaseURL must already end in a slash.
		string url = stBaseURL + "game/CardCombineEnergyExec.do";

		WWWForm f = new WWWForm();
		// The public fields are read here, when the request is built, so changes made after Create
		// are the ones sent.
		f.AddField("id", this.id.ToString());
		f.AddField("num", this.num.ToString());

		return new ServerWebRequest(url, f, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameCardCombineEnergyExec", funcs)
			{
				sessionExist = true,
				ServerType = SERVER_TYPE.SIM
			};
   }

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// Returns a new response object on each call.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameCardCombineEnergyExecResponse();
	}
}

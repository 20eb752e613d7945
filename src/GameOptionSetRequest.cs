/*
 * Builds the OptionSet request, which posts an account and a p value to game/OptionSet.do as a
 * session-bound SIM request. Create captures both strings, which are read only when RequestFactory
 * hands off to RequestFactory_Common. The reply is decoded into a GameOptionSetResponse.
 */
using UnityEngine;

public class GameOptionSetRequest:ServerWebRequestFunctions 
{
	public string account;
	/// <summary>
	/// Passed through as a single string; this class adds no formatting or validation to it.
	/// </summary>
	public string p;
	//---------------
	private GameOptionSetRequest(string account,string p)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.account = account;
		this.p = p;
	}
	//---------------
	public static GameOptionSetRequest Create(string account,string p)
	{
		return new GameOptionSetRequest(account,p);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/OptionSet.do";
		
	    WWWForm form = new WWWForm();
        form.AddField("account", account);
        // Fields are added in this order, account then p, and each name appears once in the body.
        form.AddField("p", p);
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameOptionSet",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GameOptionSetResponse();
	}
}

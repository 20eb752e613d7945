/*
 * Builds the OptionGet request, which posts the given account string as the single form field to
 * game/OptionGet.do. Create stores the account and the constructor sets the request and response
 * factory delegates. The form is only assembled when RequestFactory runs.
 */
using UnityEngine;

public class GameOptionGetRequest:ServerWebRequestFunctions 
{
	/// <summary>
	/// Kept as given to Create and sent verbatim as the account field; no trimming or checking is
	/// done here.
	/// </summary>
	public string account;
	//---------------
	private GameOptionGetRequest(string account)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.account = account;
	}
	//---------------
	public static GameOptionGetRequest Create(string account)
	{
		return new GameOptionGetRequest(account);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/OptionGet.do";
		
	    WWWForm form = new WWWForm();
        // WWWForm encodes the value when the body is produced, so characters such as spaces or
        // ampersands need no escaping beforehand.
        form.AddField("account", account);
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameOptionGet",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GameOptionGetResponse();
	}
}

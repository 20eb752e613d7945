/*
 * Builds the session-bound POST for the MultiSenikiEntryResult endpoint, carrying s_id and c_id as
 * decimal text form fields. Create is the only way to get an instance from outside the class. Its
 * private constructor puts RequestFactory and ResponseFactory into the inherited delegate fields.
 * RequestFactory supplies NetworkContext.baseURL and hands off to RequestFactory_Common.
 */
using UnityEngine;

public class GameMultiSenikiEntryResultRequest:ServerWebRequestFunctions 
{
	/// <summary>
	/// Read only when the request is built, so a change made after Create but before the factory
	/// runs is what gets sent.
	/// </summary>
	public long s_id;
	public int c_id;
	//---------------
	private GameMultiSenikiEntryResultRequest(long s_id,int c_id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.s_id = s_id;
		this.c_id = c_id;
	}
	//---------------
	public static GameMultiSenikiEntryResultRequest Create(long s_id,int c_id)
	{
		return new GameMultiSenikiEntryResultRequest(s_id,c_id);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		// Plain concatenation: a base of "B/" gives "B/game/MultiSenikiEntryResult.do", so the
		// base must end in a slash.
		string url = stBaseURL + "game/MultiSenikiEntryResult.do";
		
	    WWWForm form = new WWWForm();
        form.AddField("s_id", s_id.ToString());
        form.AddField("c_id", c_id.ToString());
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GameMultiSenikiEntryResult",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GameMultiSenikiEntryResultResponse();
	}
}

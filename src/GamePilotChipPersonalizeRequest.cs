/*
 * Builds the PilotChipPersonalize request, which sends one chip identifier, uniq_id, to
 * game/PilotChipPersonalize.do. Create captures the id and the constructor registers the request
 * and response factories with the base class. RequestFactory later turns the id into a form field
 * under the current base URL.
 */
using UnityEngine;

public class GamePilotChipPersonalizeRequest:ServerWebRequestFunctions 
{
	/// <summary>
	/// A 64-bit public value, so it can still be changed between Create and the moment the request
	/// is built.
	/// </summary>
	public long uniq_id;
	//---------------
	private GamePilotChipPersonalizeRequest(long uniq_id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
	}
	//---------------
	public static GamePilotChipPersonalizeRequest Create(long uniq_id)
	{
		return new GamePilotChipPersonalizeRequest(uniq_id);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/PilotChipPersonalize.do";
		
	    WWWForm form = new WWWForm();
        // long.ToString writes plain decimal digits, so 1234567890123 goes out as "1234567890123"
        // with no separators.
        form.AddField("uniq_id", uniq_id.ToString());
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GamePilotChipPersonalize",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GamePilotChipPersonalizeResponse();
	}
}

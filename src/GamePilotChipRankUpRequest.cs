/*
 * Builds the PilotChipRankUp request, which posts a chip's uniq_id and a use_cp amount to
 * game/PilotChipRankUp.do. Create captures the values. They become form fields when RequestFactory
 * calls RequestFactory_Common with NetworkContext.baseURL, and the result comes back as a
 * GamePilotChipRankUpResponse.
 */
using UnityEngine;

public class GamePilotChipRankUpRequest:ServerWebRequestFunctions 
{
	public long uniq_id;
	/// <summary>
	/// Sent exactly as stored: no range check is made, so zero or a negative value reaches the
	/// server unchanged.
	/// </summary>
	public int use_cp;
	//---------------
	private GamePilotChipRankUpRequest(long uniq_id,int use_cp)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
		this.use_cp = use_cp;
	}
	//---------------
	public static GamePilotChipRankUpRequest Create(long uniq_id,int use_cp)
	{
		return new GamePilotChipRankUpRequest(uniq_id,use_cp);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/PilotChipRankUp.do";
		
	    WWWForm form = new WWWForm();
        form.AddField("uniq_id", uniq_id.ToString());
        // For uniq_id 42 and use_cp 10 the form carries uniq_id=42 and use_cp=10, in that order.
        form.AddField("use_cp", use_cp.ToString());
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GamePilotChipRankUp",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		// Only the base URL is chosen here; all other arguments pass straight through.
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GamePilotChipRankUpResponse();
	}
}

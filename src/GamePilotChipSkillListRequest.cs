/*
 * Builds the PilotChipSkillList request, which posts a single uniq_id to
 * game/PilotChipSkillList.do and decodes the reply as a GamePilotChipSkillListResponse. Create is
 * the entry point, and the constructor links RequestFactory and ResponseFactory to the inherited
 * delegates.
 */
using UnityEngine;

public class GamePilotChipSkillListRequest:ServerWebRequestFunctions 
{
	/// <summary>
	/// Chip identifier sent as the only form field; Create stores it and it is read when the form
	/// is built.
	/// </summary>
	public long uniq_id;
	//---------------
	private GamePilotChipSkillListRequest(long uniq_id)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
	}
	//---------------
	public static GamePilotChipSkillListRequest Create(long uniq_id)
	{
		return new GamePilotChipSkillListRequest(uniq_id);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/PilotChipSkillList.do";
		
	    WWWForm form = new WWWForm();
        // Formatted with long.ToString, so 0 or a negative id is sent as written, with no check
        // here.
        form.AddField("uniq_id", uniq_id.ToString());
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GamePilotChipSkillList",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		// Static and stateless; it returns a new response object on each call.
		return new GamePilotChipSkillListResponse();
	}
}

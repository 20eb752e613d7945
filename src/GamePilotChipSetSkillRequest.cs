/*
 * Builds the PilotChipSetSkill request for one chip, which posts its uniq_id and a list of skill
 * ids to game/PilotChipSetSkill.do. Create stores the array reference. The form is assembled from
 * whatever the array holds when RequestFactory runs.
 */
using UnityEngine;

public class GamePilotChipSetSkillRequest:ServerWebRequestFunctions 
{
	public long uniq_id;
	/// <summary>
	/// The array is not copied, so any change the caller makes to it before the request is built is
	/// what gets sent.
	/// </summary>
	public int[] skill_ids;
	//---------------
	private GamePilotChipSetSkillRequest(long uniq_id,int[] skill_ids)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
		this.skill_ids = skill_ids;
	}
	//---------------
	public static GamePilotChipSetSkillRequest Create(long uniq_id,int[] skill_ids)
	{
		return new GamePilotChipSetSkillRequest(uniq_id,skill_ids);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/PilotChipSetSkill.do";
		
	    WWWForm form = new WWWForm();
        form.AddField("uniq_id", uniq_id.ToString());
        // A null or empty array adds no skill_ids field at all. Otherwise each element becomes its
        // own field with the same name, in array order: {3, 7} yields skill_ids=3 then
        // skill_ids=7, and duplicates are sent twice.
        if ( skill_ids!=null && skill_ids.Length > 0 )
        {	foreach( int val in skill_ids )
                form.AddField("skill_ids", val.ToString());
        };
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GamePilotChipSetSkill",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GamePilotChipSetSkillResponse();
	}
}

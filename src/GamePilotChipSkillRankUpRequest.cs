/*
 * Builds the PilotChipSkillRankUp request, which sends a chip uniq_id, a skill_id, a use_cp amount
 * and a discount value to game/PilotChipSkillRankUp.do. Create captures all four, and the private
 * constructor copies them into public fields. They become form fields only when RequestFactory
 * calls RequestFactory_Common with the current base URL.
 */
using UnityEngine;

public class GamePilotChipSkillRankUpRequest:ServerWebRequestFunctions 
{
	public long uniq_id;
	public int skill_id;
	public int use_cp;
	/// <summary>
	/// Sent as is; this class does no arithmetic with use_cp or discount and checks neither.
	/// </summary>
	public int discount;
	//---------------
	private GamePilotChipSkillRankUpRequest(long uniq_id,int skill_id,int use_cp,int discount)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
		this.skill_id = skill_id;
		this.use_cp = use_cp;
		this.discount = discount;
	}
	//---------------
	public static GamePilotChipSkillRankUpRequest Create(long uniq_id,int skill_id,int use_cp,int discount)
	{
		return new GamePilotChipSkillRankUpRequest(uniq_id,skill_id,use_cp,discount);
	}
	//---------------
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs,string stBaseURL)
	{
		string url = stBaseURL + "game/PilotChipSkillRankUp.do";
		
	    WWWForm form = new WWWForm();
        form.AddField("uniq_id", uniq_id.ToString());
        form.AddField("skill_id", skill_id.ToString());
        form.AddField("use_cp", use_cp.ToString());
        // The four fields go out in the order uniq_id, skill_id, use_cp, discount; for values 5,
        // 2, 30 and 0 the body holds uniq_id=5, skill_id=2, use_cp=30 and discount=0.
        form.AddField("discount", discount.ToString());
   
		return new ServerWebRequest(url,form,rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,"GamePilotChipSkillRankUp",funcs){sessionExist = true,ServerType = SERVER_TYPE.SIM};
	}
	//---------------
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate,ServerResponseDelegate rspErrDelegate,ServerWebAccessManager.ErrorMessageHandler errmsgHandler,ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,ServerWebRequestFunctions funcs)
	{	
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}
	//---------------
	public static ServerWebResponse ResponseFactory() 
	{
		return new GamePilotChipSkillRankUpResponse();
	}
}

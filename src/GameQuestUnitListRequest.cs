/*
 * Builds the call that posts one user id to the quest unit list endpoint and pairs it with a new
 * GameQuestUnitListResponse. Create makes the object and the constructor stores both factories in
 * the inherited delegate fields. When RequestFactory is invoked, it passes NetworkContext.baseURL
 * to RequestFactory_Common, which reads uid, fills the form and wraps it in a ServerWebRequest.
 */
using UnityEngine;

/// <summary>
/// Posts a single "uid" field to game/QuestUnitList.do.
/// </summary>
public class GameQuestUnitListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// This field is read when the request is built, so an edit made after Create is what gets
	/// sent.
	/// </summary>
	public int uid;
			
    /// <summary>
    /// The constructor is private, so Create is the only way to build one. The delegate fields are
    /// assigned before uid, but neither factory runs here.
    /// </summary>
    private GameQuestUnitListRequest(int uid)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.uid = uid;
    }
					
	public static GameQuestUnitListRequest Create( int uid)
    {			
		return new GameQuestUnitListRequest(uid);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// No separator is added, so a base of "X/" gives "X/game/QuestUnitList.do".
		string url = stBaseURL + "game/QuestUnitList.do";
		WWWForm form = new WWWForm();		
		form.AddField("uid", uid.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestUnitList", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
	}							
    
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
    {
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);		
    }

	public static ServerWebResponse ResponseFactory( )
	{
		return new GameQuestUnitListResponse();
	}	
	
}

using UnityEngine;

/// <summary>
/// Builds the post for game/QuestSpecialAbilityList.do with a single "qid" field. The same pattern
/// repeats in every other request class, so a change to how requests are built must be made in each class.
/// </summary>
public class GameQuestSpecialAbilityListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// This field is public and is read only when the request is built, not in Create. Changing it
	/// after Create but before the request is built changes the value that is sent.
	/// </summary>
	public int qid;
			
    /// <summary>
    /// The constructor is private, so Create is the only way to get an instance. The two delegates
    /// are set here because the shared base type reaches the request and response factories through
    /// them.
    /// </summary>
    private GameQuestSpecialAbilityListRequest(int qid)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.qid = qid;
    }
					
	public static GameQuestSpecialAbilityListRequest Create( int qid)
    {			
		return new GameQuestSpecialAbilityListRequest(qid);
    }

	/// <summary>
	/// The base URL is passed in rather than read here, so the same form can be aimed at another
	/// host. The path is appended with no separator, so stBaseURL must end with "/". For example,
	/// "X/" produces "X/game/QuestSpecialAbilityList.do", while "X" produces "Xgame/...".
	/// </summary>
	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/QuestSpecialAbilityList.do";
		WWWForm form = new WWWForm();		
		// The int is sent as its decimal text. For example, qid 12 is sent as "12" and -1 as "-1".
		form.AddField("qid", qid.ToString());
						
		// The label "GameQuestSpecialAbilityList" matches the class name without "Request". Keep
		// them in step when renaming. Like the other requests, it sets sessionExist to true and
		// targets SERVER_TYPE.SIM.
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestSpecialAbilityList", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
	}							
    
	/// <summary>
	/// NetworkContext.baseURL is read each time a request is built, not when Create runs. A base
	/// URL changed between Create and sending takes effect.
	/// </summary>
	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
    {
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);		
    }

	/// <summary>
	/// This method is static and returns a new response object on every call, so no response state
	/// is shared between requests.
	/// </summary>
	public static ServerWebResponse ResponseFactory( )
	{
		return new GameQuestSpecialAbilityListResponse();
	}	
	
}

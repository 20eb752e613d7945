/*
 * Builds the GameQuestUnitResult request from two ints, uid and did. Create stores them,
 * RequestFactory posts them as form fields to game/QuestUnitResult.do under
 * NetworkContext.baseURL, and ResponseFactory makes the GameQuestUnitResultResponse for the reply.
 */
using UnityEngine;

public class GameQuestUnitResultRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// These are public fields read only when RequestFactory_Common runs, so a change made after
	/// Create still reaches the form.
	/// </summary>
	public int uid;
	public int did;
			
    private GameQuestUnitResultRequest(int uid, int did)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.uid = uid;
		this.did = did;
    }
					
	public static GameQuestUnitResultRequest Create( int uid, int did)
    {			
		return new GameQuestUnitResultRequest(uid, did);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/QuestUnitResult.do";
		WWWForm form = new WWWForm();		
		// Each int is sent as its decimal text: uid 5 and did 3 give the fields uid=5 and did=3.
		form.AddField("uid", uid.ToString());
		form.AddField("did", did.ToString());
						
		// A session is required, and the SIM server type is used.
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestUnitResult", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameQuestUnitResultResponse();
	}	
	
}

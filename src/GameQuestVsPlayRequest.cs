/*
 * Builds the GameQuestVsPlay request from three ints, qid, uid and pt. Create stores them, and
 * RequestFactory_Common posts them as form fields to game/QuestVsPlay.do on the given base URL.
 * RequestFactory supplies NetworkContext.baseURL, and ResponseFactory makes the
 * GameQuestVsPlayResponse that takes the reply.
 */
using UnityEngine;

public class GameQuestVsPlayRequest : ServerWebRequestFunctions
{
	public int qid;
	public int uid;
	public int pt;
			
    /// <summary>
    /// Points both factory delegates at this class's methods, then stores the values.
    /// </summary>
    private GameQuestVsPlayRequest(int qid, int uid, int pt)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.qid = qid;
		this.uid = uid;
		this.pt = pt;
    }
					
	public static GameQuestVsPlayRequest Create( int qid, int uid, int pt)
    {			
		return new GameQuestVsPlayRequest(qid, uid, pt);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/QuestVsPlay.do";
		WWWForm form = new WWWForm();		
		// Fields are added in the order qid, uid, pt: qid 12, uid 4 and pt 2 post qid=12, uid=4
		// and pt=2.
		form.AddField("qid", qid.ToString());
		form.AddField("uid", uid.ToString());
		form.AddField("pt", pt.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestVsPlay", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameQuestVsPlayResponse();
	}	
	
}

using UnityEngine;

/// <summary>
/// Builds the post for game/QuestSpecialAbilityList.do with a single "qid" field. The same pattern
/// repeats in every class below, so a change to how requests are built must be made in each class.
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
		// them in step when renaming. Every request in this file sets sessionExist to true and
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

/// <summary>
/// This request takes no parameters and posts an empty form to game/QuestUnitAlbum.do.
/// </summary>
public class GameQuestUnitAlbumRequest : ServerWebRequestFunctions
{
			
    private GameQuestUnitAlbumRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static GameQuestUnitAlbumRequest Create( )
    {			
		return new GameQuestUnitAlbumRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// The same separator rule applies: stBaseURL must end with "/" for this path to join
		// correctly.
		string url = stBaseURL + "game/QuestUnitAlbum.do";
		// The form is created even though it has no fields, because the ServerWebRequest
		// constructor takes a form in every class here.
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestUnitAlbum", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameQuestUnitAlbumResponse();
	}	
	
}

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

/// <summary>
/// Posts "uid" and then "did" to game/QuestUnitResult.do. The fields are added in that order.
/// </summary>
public class GameQuestUnitResultRequest : ServerWebRequestFunctions
{
	public int uid;
	public int did;
			
    /// <summary>
    /// Both values are stored as given. Zero or negative values are not rejected here and are sent
    /// as text.
    /// </summary>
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
		form.AddField("uid", uid.ToString());
		form.AddField("did", did.ToString());
						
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

/// <summary>
/// Posts "qid", "uid" and "pt" to game/QuestVsPlay.do. The Create arguments are in that same order,
/// so swapping two ints at a call site still compiles and sends the wrong values.
/// </summary>
public class GameQuestVsPlayRequest : ServerWebRequestFunctions
{
	public int qid;
	public int uid;
	public int pt;
			
    /// <summary>
    /// There is no range check on any of the three values; each one is sent as its decimal text.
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

/// <summary>
/// Posts "shopitem_id" and "cnt" to game/ShopPurchase.do.
/// </summary>
public class GameShopPurchaseRequest : ServerWebRequestFunctions
{
	public int shopitem_id;
	public int cnt;
			
    /// <summary>
    /// cnt is not checked here. Zero or a negative count is sent to the server unchanged, for
    /// example cnt -1 is sent as "-1".
    /// </summary>
    private GameShopPurchaseRequest(int shopitem_id, int cnt)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.shopitem_id = shopitem_id;
		this.cnt = cnt;
    }
					
	public static GameShopPurchaseRequest Create( int shopitem_id, int cnt)
    {			
		return new GameShopPurchaseRequest(shopitem_id, cnt);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/ShopPurchase.do";
		WWWForm form = new WWWForm();		
		form.AddField("shopitem_id", shopitem_id.ToString());
		form.AddField("cnt", cnt.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameShopPurchase", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameShopPurchaseResponse();
	}	
	
}

/// <summary>
/// This request takes no parameters and posts an empty form to game/ShopSelect.do.
/// </summary>
public class GameShopSelectRequest : ServerWebRequestFunctions
{
			
    private GameShopSelectRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static GameShopSelectRequest Create( )
    {			
		return new GameShopSelectRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/ShopSelect.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameShopSelect", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameShopSelectResponse();
	}	
	
}

/// <summary>
/// Posts an empty form to sns/SNSAuth.do. Like the game requests, it sets sessionExist to true and
/// targets SERVER_TYPE.SIM.
/// </summary>
public class SnsSNSAuthRequest : ServerWebRequestFunctions
{
			
    private SnsSNSAuthRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSAuthRequest Create( )
    {			
		return new SnsSNSAuthRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		// This path is under "sns/" rather than "game/", but it is appended to the same base URL.
		string url = stBaseURL + "sns/SNSAuth.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSAuth", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSAuthResponse();
	}	
	
}

/// <summary>
/// Posts an empty form to sns/SNSAuthCallback.do. It carries no parameters of its own.
/// </summary>
public class SnsSNSAuthCallbackRequest : ServerWebRequestFunctions
{
			
    private SnsSNSAuthCallbackRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSAuthCallbackRequest Create( )
    {			
		return new SnsSNSAuthCallbackRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSAuthCallback.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSAuthCallback", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSAuthCallbackResponse();
	}	
	
}

/// <summary>
/// Posts an empty form to sns/SNSAuthCheck.do.
/// </summary>
public class SnsSNSAuthCheckRequest : ServerWebRequestFunctions
{
			
    private SnsSNSAuthCheckRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSAuthCheckRequest Create( )
    {			
		return new SnsSNSAuthCheckRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSAuthCheck.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSAuthCheck", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSAuthCheckResponse();
	}	
	
}

/// <summary>
/// Posts "t_msg" and "t_id" to sns/SNSPost.do. This is the only request here that sends a string
/// field.
/// </summary>
public class SnsSNSPostRequest : ServerWebRequestFunctions
{
	public string t_msg;
	public int t_id;
			
    /// <summary>
    /// The message is stored as given. No length or empty check is made before it is posted.
    /// </summary>
    private SnsSNSPostRequest(string t_msg, int t_id)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.t_msg = t_msg;
		this.t_id = t_id;
    }
					
	public static SnsSNSPostRequest Create( string t_msg, int t_id)
    {			
		return new SnsSNSPostRequest(t_msg, t_id);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSPost.do";
		WWWForm form = new WWWForm();		
		// The string is added directly, without a ToString call. An empty message is sent as an
		// empty field.
		form.AddField("t_msg", t_msg);
		// t_id is sent as its decimal text after the message field.
		form.AddField("t_id", t_id.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSPost", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSPostResponse();
	}	
	
}

/// <summary>
/// Posts a single "t_id" field to sns/SNSPostCheck.do.
/// </summary>
public class SnsSNSPostCheckRequest : ServerWebRequestFunctions
{
	public int t_id;
			
    private SnsSNSPostCheckRequest(int t_id)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.t_id = t_id;
    }
					
	public static SnsSNSPostCheckRequest Create( int t_id)
    {			
		return new SnsSNSPostCheckRequest(t_id);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSPostCheck.do";
		WWWForm form = new WWWForm();		
		form.AddField("t_id", t_id.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSPostCheck", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSPostCheckResponse();
	}	
	
}

/// <summary>
/// Posts an empty form to sns/SNSTweetCount.do.
/// </summary>
public class SnsSNSTweetCountRequest : ServerWebRequestFunctions
{
			
    private SnsSNSTweetCountRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static SnsSNSTweetCountRequest Create( )
    {			
		return new SnsSNSTweetCountRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "sns/SNSTweetCount.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "SnsSNSTweetCount", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new SnsSNSTweetCountResponse();
	}	
	
}

/// <summary>
/// Posts a single "step" field to game/Tutorial.do.
/// </summary>
public class GameTutorialRequest : ServerWebRequestFunctions
{
	public int step;
			
    /// <summary>
    /// The step is not range-checked here. Any int, including zero or a negative value, is sent as
    /// its decimal text; for example, step 3 is sent as "3".
    /// </summary>
    private GameTutorialRequest(int step)
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
		this.step = step;
    }
					
	public static GameTutorialRequest Create( int step)
    {			
		return new GameTutorialRequest(step);
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/Tutorial.do";
		WWWForm form = new WWWForm();		
		form.AddField("step", step.ToString());
						
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTutorial", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameTutorialResponse();
	}	
	
}

/// <summary>
/// Posts an empty form to game/TutorialSkip.do. It sends no step value.
/// </summary>
public class GameTutorialSkipRequest : ServerWebRequestFunctions
{
			
    private GameTutorialSkipRequest()
    {
		ReqFactoryDelegate = RequestFactory;	
		RespFactoryDelegate = ResponseFactory;	    	
    }
					
	public static GameTutorialSkipRequest Create( )
    {			
		return new GameTutorialSkipRequest();
    }

	public ServerWebRequest RequestFactory_Common (
		ServerResponseDelegate rspDelegate,
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs,
		string stBaseURL)
	{
		string url = stBaseURL + "game/TutorialSkip.do";
		WWWForm form = new WWWForm();		
								
		return new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTutorialSkip", funcs){ sessionExist=true, ServerType = SERVER_TYPE.SIM};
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
		return new GameTutorialSkipResponse();
	}	
	
}

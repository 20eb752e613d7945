using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameRaidPlayRequest : ServerWebRequestFunctions
{

	public long bid;
	public int use;
	public int uid;
	public int pt;
	GameRaidPlayRequest( 			long bid, 			int use, 			int uid, 			int pt )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.bid = bid;
		this.use = use;
		this.uid = uid;
		this.pt = pt;
	}
	public static GameRaidPlayRequest Create( 			long bid, 			int use, 			int uid, 			int pt )
	{
		return new GameRaidPlayRequest( 			 bid, 			 use, 			 uid, 			 pt ) ;
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/RaidPlay.do";
		WWWForm qform = new WWWForm(  );
		qform.AddField( "bid", bid.ToString() ) ;
		qform.AddField( "use", use.ToString() ) ;
		qform.AddField( "uid", uid.ToString() ) ;
		qform.AddField( "pt", pt.ToString() ) ;
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameRaidPlay", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameRaidPlayResponse(  );
	}
};

using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameRaidRecordRequest : ServerWebRequestFunctions
{

	public long bid;
	GameRaidRecordRequest( 			long bid )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.bid = bid;
	}
	public static GameRaidRecordRequest Create( 			long bid )
	{
		return new GameRaidRecordRequest( 			 bid ) ;
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/RaidRecord.do";
		WWWForm qform = new WWWForm(  );
		qform.AddField( "bid", bid.ToString() ) ;
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameRaidRecord", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameRaidRecordResponse(  );
	}
};

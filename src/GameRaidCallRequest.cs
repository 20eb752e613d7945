using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameRaidCallRequest : ServerWebRequestFunctions
{

	public int[] fid;
	public int cnt;
	GameRaidCallRequest( 			int[] fid, 			int cnt )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.fid = fid;
		this.cnt = cnt;
	}
	public static GameRaidCallRequest Create( 			int[] fid, 			int cnt )
	{
		return new GameRaidCallRequest( 			 fid, 			 cnt ) ;
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/RaidCall.do";
		WWWForm qform = new WWWForm(  );
		if( fid != null && fid.Length > 0 ) {
			foreach( int fid_ in fid ) {
				qform.AddField( "fid", fid_.ToString() ) ;
			}
		}
		qform.AddField( "cnt", cnt.ToString() ) ;
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameRaidCall", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameRaidCallResponse(  );
	}
};

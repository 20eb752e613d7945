using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameGekitaiEventDetailRequest : ServerWebRequestFunctions
{

	public int gekitai_id;
	public int detail_id;
	GameGekitaiEventDetailRequest( 			int gekitai_id, 			int detail_id )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.gekitai_id = gekitai_id;
		this.detail_id = detail_id;
	}
	public static GameGekitaiEventDetailRequest Create( 			int gekitai_id, 			int detail_id )
	{
		return new GameGekitaiEventDetailRequest( 			 gekitai_id, 			 detail_id ) ;
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/GekitaiEventDetail.do";
		WWWForm qform = new WWWForm(  );
		qform.AddField( "gekitai_id", gekitai_id.ToString() ) ;
		qform.AddField( "detail_id", detail_id.ToString() ) ;
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGekitaiEventDetail", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameGekitaiEventDetailResponse(  );
	}
};

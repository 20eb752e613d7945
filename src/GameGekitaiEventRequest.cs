using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameGekitaiEventRequest : ServerWebRequestFunctions
{

	GameGekitaiEventRequest(  )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	public static GameGekitaiEventRequest Create(  )
	{
		return new GameGekitaiEventRequest(  );
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/GekitaiEvent.do";
		WWWForm qform = new WWWForm(  );
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGekitaiEvent", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameGekitaiEventResponse(  );
	}
};

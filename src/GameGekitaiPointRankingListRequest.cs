using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameGekitaiPointRankingListRequest : ServerWebRequestFunctions
{

	public int gekitai_id;
	public int detail_id;
	public int start;
	public int end;
	public int link;
	GameGekitaiPointRankingListRequest( 			int gekitai_id, 			int detail_id, 			int start, 			int end, 			int link )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.gekitai_id = gekitai_id;
		this.detail_id = detail_id;
		this.start = start;
		this.end = end;
		this.link = link;
	}
	public static GameGekitaiPointRankingListRequest Create( 			int gekitai_id, 			int detail_id, 			int start, 			int end, 			int link )
	{
		return new GameGekitaiPointRankingListRequest( 			 gekitai_id, 			 detail_id, 			 start, 			 end, 			 link ) ;
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/GekitaiPointRankingList.do";
		WWWForm qform = new WWWForm(  );
		qform.AddField( "gekitai_id", gekitai_id.ToString() ) ;
		qform.AddField( "detail_id", detail_id.ToString() ) ;
		qform.AddField( "start", start.ToString() ) ;
		qform.AddField( "end", end.ToString() ) ;
		qform.AddField( "link", link.ToString() ) ;
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGekitaiPointRankingList", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameGekitaiPointRankingListResponse(  );
	}
};

using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameGekitaiPlayRequest : ServerWebRequestFunctions
{

	public int gekitai_id;
	public int detail_id;
	public int unit_num;
	public long[] unit_list;
	GameGekitaiPlayRequest( 			int gekitai_id, 			int detail_id, 			int unit_num, 			long[] unit_list )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.gekitai_id = gekitai_id;
		this.detail_id = detail_id;
		this.unit_num = unit_num;
		this.unit_list = unit_list;
	}
	public static GameGekitaiPlayRequest Create( 			int gekitai_id, 			int detail_id, 			int unit_num, 			long[] unit_list )
	{
		return new GameGekitaiPlayRequest( 			 gekitai_id, 			 detail_id, 			 unit_num, 			 unit_list ) ;
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/GekitaiPlay.do";
		WWWForm qform = new WWWForm(  );
		qform.AddField( "gekitai_id", gekitai_id.ToString() ) ;
		qform.AddField( "detail_id", detail_id.ToString() ) ;
		qform.AddField( "unit_num", unit_num.ToString() ) ;
		if( unit_list != null && unit_list.Length > 0 ) {
			foreach( long unit_list_ in unit_list ) {
				qform.AddField( "unit_list", unit_list_.ToString() ) ;
			}
		}
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameGekitaiPlay", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameGekitaiPlayResponse(  );
	}
};

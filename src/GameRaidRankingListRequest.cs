using UnityEngine;

using MoonSharp.Interpreter;
#if UNITY_EDITOR
using System.Web.Script.Serialization ;
#endif

public class GameRaidRankingListRequest : ServerWebRequestFunctions
{

	public int st;
	public int ed;
	public int link;
	GameRaidRankingListRequest( 			int st, 			int ed, 			int link )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.st = st;
		this.ed = ed;
		this.link = link;
	}
	public static GameRaidRankingListRequest Create( 			int st, 			int ed, 			int link )
	{
		return new GameRaidRankingListRequest( 			 st, 			 ed, 			 link ) ;
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		string url = stBaseURL + "game/RaidRankingList.do";
		WWWForm qform = new WWWForm(  );
		qform.AddField( "st", st.ToString() ) ;
		qform.AddField( "ed", ed.ToString() ) ;
		qform.AddField( "link", link.ToString() ) ;
		return new ServerWebRequest( url, qform, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameRaidRankingList", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL ) ;
	}
	
	static public ServerWebResponse ResponseFactory(  )
	{
		return new GameRaidRankingListResponse(  );
	}
};

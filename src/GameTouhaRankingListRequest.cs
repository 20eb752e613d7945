/*
 * Builds the request for game/TouhaRankingList.do with three integers, st, ed and link, and
 * supplies the matching GameTouhaRankingListResponse. Create stores the values, the constructor
 * registers both factories with the base class, and RequestFactory_Common writes the values into
 * the form when the request is built from the shared base URL.
 */
using UnityEngine;
public class GameTouhaRankingListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Stored exactly as given; nothing checks their ranges or whether st is not greater than ed.
	/// </summary>
	public int st;
	public int ed;
	public int link;
	private GameTouhaRankingListRequest(int st, int ed, int link)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.st = st;
		this.ed = ed;
		this.link = link;
	}
	public static GameTouhaRankingListRequest Create(int st, int ed, int link)
	{
		return new GameTouhaRankingListRequest(st, ed, link);
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/TouhaRankingList.do";
		WWWForm form = new WWWForm();
		// All three fields are always sent as decimal strings, so Create(1, 10, 0) produces st
		// "1", ed "10" and link "0".
		form.AddField("st", st.ToString());
		form.AddField("ed", ed.ToString());
		form.AddField("link", link.ToString());
		ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameTouhaRankingList", funcs);
		{
			request.sessionExist = true;
			request.ServerType = SERVER_TYPE.SIM;
		}
		return request;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new GameTouhaRankingListResponse();
	}
}

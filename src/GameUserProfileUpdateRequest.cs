/*
 * Builds the request for the user profile update call and pairs it with a
 * GameUserProfileUpdateResponse. Create stores i_bid, i_type and comment and wires the request and
 * response factory delegates. RequestFactory passes NetworkContext.baseURL to
 * RequestFactory_Common, which posts all three values as form fields.
 */
using UnityEngine;

public class GameUserProfileUpdateRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// These fields are read only when the request is built, so values changed after Create are the
	/// ones sent.
	/// </summary>
	public int i_bid;
	public int i_type;
	public string comment;

	private GameUserProfileUpdateRequest(int i_bid,int i_type,string comment)
	{
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
		RespFactoryDelegate = ResponseFactory;
		this.i_bid = i_bid;
		this.i_type = i_type;
		this.comment = comment;
	}

	public static GameUserProfileUpdateRequest Create(int i_bid,int i_type,string comment)
	{
		return new GameUserProfileUpdateRequest(i_bid,i_type,comment);
	}

	public ServerWebRequest RequestFactory_Common(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs,
		string stBaseURL
	)
	{
		string url = stBaseURL + "game/UserProfileUpdate.do";
		WWWForm wwwForm = new WWWForm();
		// The integers go as decimal text and comment goes as is: i_bid 7, i_type 2 and comment
		// "hi" send i_bid="7", i_type="2", comment="hi".
		wwwForm.AddField("i_bid", i_bid.ToString());
		wwwForm.AddField("i_type", i_type.ToString());
		wwwForm.AddField("comment", comment);

		ServerWebRequest req = new ServerWebRequest(url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserProfileUpdate", funcs);

		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

	public ServerWebRequest RequestFactory(
		ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs
	)
	{
		return RequestFactory_Common(rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs,NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserProfileUpdateResponse();
	}
}

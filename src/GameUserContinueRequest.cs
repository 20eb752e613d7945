/*
 * Builds the continue call that posts one type value and pairs it with GameUserContinueResponse.
 * The delegates set in the constructor let code that holds only the base type build both the
 * request and the response.
 */
using UnityEngine;

/// <summary>
/// Spends one continue item (type 0: COP, 1: pot) so a lost quest battle can go on.
/// </summary>
public class GameUserContinueRequest : ServerWebRequestFunctions
{
	public int type;

	private GameUserContinueRequest(int type)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		// type is stored as given; values other than the two listed above are not rejected and
		// reach the server as text, for example 2 posts "2".
		this.type = type;
	}

	public static GameUserContinueRequest Create(int type)
	{
		return new GameUserContinueRequest(type);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/UserContinue.do";
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("type", type.ToString());
		// The initializer runs right after construction, so sessionExist and ServerType are
		// already set when the object is returned.
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserContinue", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameUserContinueResponse();
	}
}

/*
 * Builds the premium offer list request, which carries no values. Create returns a new instance
 * whose constructor registers the factories on the base. RequestFactory posts an empty form to the
 * endpoint under NetworkContext.baseURL, and ResponseFactory yields the matching response.
 */
using UnityEngine;

public class GameOfferPremiumListRequest : ServerWebRequestFunctions
{

	private GameOfferPremiumListRequest(
	)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static GameOfferPremiumListRequest Create(
	)
	{
		return new GameOfferPremiumListRequest(
		);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "game/OfferPremiumList.do";
		WWWForm form = new WWWForm();
		// The name string and the response delegates are handed over unchanged. Only sessionExist
		// and ServerType are set here.
		return new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameOfferPremiumList", funcs) {
			sessionExist = true, ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		// Returns a new GameOfferPremiumListResponse on every call, typed as the base
		// ServerWebResponse.
		return new GameOfferPremiumListResponse();
	}
}

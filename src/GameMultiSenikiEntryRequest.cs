/*
 * Builds the parameterless request for game/MultiSenikiEntry.do. The private constructor only
 * registers the request and response factories, and Create returns a new instance.
 * RequestFactory_Common sends an empty form, and ResponseFactory returns a
 * GameMultiSenikiEntryResponse.
 */
using UnityEngine;

public class GameMultiSenikiEntryRequest : ServerWebRequestFunctions
{
    private GameMultiSenikiEntryRequest()
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
    }


    public static GameMultiSenikiEntryRequest Create()
    {
        return new GameMultiSenikiEntryRequest();
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiSenikiEntry.do";
        // No fields are added, so the request carries only what ServerWebRequest and the object
        // initializer add.
        WWWForm form = new WWWForm();
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiSenikiEntry" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        // Each call reads NetworkContext.baseURL again, so a base URL changed after Create is
        // still picked up.
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiSenikiEntryResponse();
    }
}

/*
 * Builds the parameterless multi-field request to game/MultiField.do. Create calls the private
 * constructor, which only registers the request and response factories. RequestFactory_Common adds
 * no fields, and ResponseFactory returns a GameMultiFieldResponse.
 */
using UnityEngine;

public class GameMultiFieldRequest : ServerWebRequestFunctions
{
    private GameMultiFieldRequest()
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
    }


    public static GameMultiFieldRequest Create()
    {
        return new GameMultiFieldRequest();
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiField.do";
        // The form stays empty but is still created and handed to ServerWebRequest, so the call
        // goes out with no fields rather than a null form.
        WWWForm form = new WWWForm();
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiField" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        // The only input is the base URL, read from NetworkContext each time the factory runs.
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiFieldResponse();
    }
}

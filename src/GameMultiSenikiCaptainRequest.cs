/*
 * Builds the request for game/MultiSenikiCaptain.do, carrying a single long id. Create wraps the
 * private constructor, which keeps the id and wires the factory delegates. RequestFactory supplies
 * NetworkContext.baseURL to RequestFactory_Common, which sends the id in the form. ResponseFactory
 * returns a GameMultiSenikiCaptainResponse.
 */
using UnityEngine;

public class GameMultiSenikiCaptainRequest : ServerWebRequestFunctions
{
    public long id;

    private GameMultiSenikiCaptainRequest(long id)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.id = id;
    }


    public static GameMultiSenikiCaptainRequest Create(long id)
    {
        return new GameMultiSenikiCaptainRequest(id);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiSenikiCaptain.do";
        WWWForm form = new WWWForm();

        // The id is sent as decimal text under the key "id"; as a long it holds values past the
        // int limit, such as 3000000000.
        form.AddField("id", id.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiSenikiCaptain" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiSenikiCaptainResponse();
    }
}

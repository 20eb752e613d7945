/*
 * Builds the multi search request for a grid point given as int x and y. The private constructor
 * stores both values and registers the request and response factories, and Create is its only
 * caller. RequestFactory_Common sends them as the fields "x" and "y" to game/MultiSearch.do.
 * ResponseFactory returns a GameMultiSearchResponse.
 */
using UnityEngine;

public class GameMultiSearchRequest : ServerWebRequestFunctions
{
    public int x;
    public int y;

    private GameMultiSearchRequest(int x , int y)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.x = x;
        this.y = y;
    }


    public static GameMultiSearchRequest Create(int x , int y)
    {
        return new GameMultiSearchRequest(x , y);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiSearch.do";
        WWWForm form = new WWWForm();

        // These keys are "x" and "y", not the "pos_x" and "pos_y" keys the battle requests use, so
        // values copied between them must go into the right names.
        form.AddField("x", x.ToString());
        form.AddField("y", y.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiSearch" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiSearchResponse();
    }
}

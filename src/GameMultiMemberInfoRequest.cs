/*
 * Builds the member info request for one id, held as a long. Create goes through the private
 * constructor, which stores the id and registers both factory methods. RequestFactory_Common sends
 * the id as the single form field to game/MultiMemberInfo.do, and ResponseFactory returns a
 * GameMultiMemberInfoResponse.
 */
using UnityEngine;

public class GameMultiMemberInfoRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// This id is a long, unlike the int id of GameMultiMemberRequest, so values above 2147483647
    /// can be passed here.
    /// </summary>
    public long id;

    private GameMultiMemberInfoRequest(long id)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.id = id;
    }


    public static GameMultiMemberInfoRequest Create(long id)
    {
        return new GameMultiMemberInfoRequest(id);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiMemberInfo.do";
        WWWForm form = new WWWForm();

        // The long is written as decimal text, so 10000000000 is sent as "10000000000" with no
        // loss.
        form.AddField("id", id.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiMemberInfo" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiMemberInfoResponse();
    }
}

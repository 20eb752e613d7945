/*
 * Builds the point reward info request for one multi_id. Create calls the private constructor,
 * which records the id and binds the two factory methods to the inherited delegates.
 * RequestFactory_Common sends multi_id as the only form field to game/MultiPointRewardInfo.do and
 * tags the request "GameMultiPointRewardInfo". ResponseFactory returns a
 * GameMultiPointRewardInfoResponse.
 */
using UnityEngine;

public class GameMultiPointRewardInfoRequest : ServerWebRequestFunctions
{
    public int multi_id;

    private GameMultiPointRewardInfoRequest(int multi_id)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.multi_id = multi_id;
    }


    public static GameMultiPointRewardInfoRequest Create(int multi_id)
    {
        return new GameMultiPointRewardInfoRequest(multi_id);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiPointRewardInfo.do";
        WWWForm form = new WWWForm();

        // The value is sent as written; no range check is made, so 0 or a negative id reaches the
        // server unchanged.
        form.AddField("multi_id", multi_id.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiPointRewardInfo" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiPointRewardInfoResponse();
    }
}

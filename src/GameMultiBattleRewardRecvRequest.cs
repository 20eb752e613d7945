/*
 * Builds the reward-receive request for a multi-battle, identified by two ints, field_id and
 * room_id. The private constructor stores them and registers the factory delegates, and Create is
 * its only caller. RequestFactory_Common posts both as form fields to
 * game/MultiBattleRewardRecv.do. RequestFactory supplies the base URL from NetworkContext, and
 * ResponseFactory returns a GameMultiBattleRewardRecvResponse.
 */
using UnityEngine;

public class GameMultiBattleRewardRecvRequest : ServerWebRequestFunctions
{
    public int field_id;
    public int room_id;

    private GameMultiBattleRewardRecvRequest(int field_id , int room_id)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.field_id = field_id;
        this.room_id = room_id;
    }


    public static GameMultiBattleRewardRecvRequest Create(int field_id , int room_id)
    {
        return new GameMultiBattleRewardRecvRequest(field_id , room_id);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiBattleRewardRecv.do";
        WWWForm form = new WWWForm();

        // Both ids are sent as plain decimal text, and zero or negative values are not checked
        // here, so they reach the server as given.
        form.AddField("field_id", field_id.ToString());
        form.AddField("room_id", room_id.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiBattleRewardRecv" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiBattleRewardRecvResponse();
    }
}

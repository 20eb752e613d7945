/*
 * Builds the server request for the multi-battle info call from an enemy type, a unique id and a
 * map position. The constructor is private, so Create is the only way to get an instance. The
 * constructor hands RequestFactory and ResponseFactory to the inherited delegate fields.
 * RequestFactory supplies NetworkContext.baseURL and defers to RequestFactory_Common, which packs
 * the four values into a WWWForm and wraps it in a ServerWebRequest. ResponseFactory returns a
 * fresh GameMultiBattleInfoResponse for the reply.
 */
using UnityEngine;

public class GameMultiBattleInfoRequest : ServerWebRequestFunctions
{
    public int enemy_type;
    public long uniq_id;
    public int pos_x;
    public int pos_y;

    private GameMultiBattleInfoRequest(int enemy_type , long uniq_id , int pos_x , int pos_y)
    {
        // The delegates bind to this instance's methods, so the field values are only read later,
        // when the delegate is invoked, not at this point.
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.enemy_type = enemy_type;
        this.uniq_id = uniq_id;
        this.pos_x = pos_x;
        this.pos_y = pos_y;
    }


    public static GameMultiBattleInfoRequest Create(int enemy_type , long uniq_id , int pos_x , int pos_y)
    {
        return new GameMultiBattleInfoRequest(enemy_type , uniq_id , pos_x , pos_y);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // The path is appended with no slash in between, so the base URL has to end with one for
        // the two parts to join.
        string reqURL = stBaseURL + "game/MultiBattleInfo.do";
        WWWForm form = new WWWForm();

        form.AddField("enemy_type", enemy_type.ToString());
        form.AddField("uniq_id", uniq_id.ToString());
        form.AddField("pos_x", pos_x.ToString());
        form.AddField("pos_y", pos_y.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiBattleInfo" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiBattleInfoResponse();
    }
}

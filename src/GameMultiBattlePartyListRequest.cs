/*
 * Builds the multi-battle party list request from the same enemy type, unique id and position
 * values the info call sends. Create wraps the private constructor, which registers the two
 * factory methods on the inherited delegates. When the request factory is called,
 * RequestFactory_Common turns the stored fields into form fields, targets
 * game/MultiBattlePartyList.do and tags the request "GameMultiBattlePartyList". ResponseFactory
 * gives back an empty GameMultiBattlePartyListResponse.
 */
using UnityEngine;

public class GameMultiBattlePartyListRequest : ServerWebRequestFunctions
{
    public int enemy_type;
    public long uniq_id;
    public int pos_x;
    public int pos_y;

    private GameMultiBattlePartyListRequest(int enemy_type , long uniq_id , int pos_x , int pos_y)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.enemy_type = enemy_type;
        this.uniq_id = uniq_id;
        this.pos_x = pos_x;
        this.pos_y = pos_y;
    }


    public static GameMultiBattlePartyListRequest Create(int enemy_type , long uniq_id , int pos_x , int pos_y)
    {
        return new GameMultiBattlePartyListRequest(enemy_type , uniq_id , pos_x , pos_y);
    }
    
    /// <summary>
    /// Taking the base URL as a parameter lets the same form be built against a base other than
    /// NetworkContext.baseURL.
    /// </summary>
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiBattlePartyList.do";
        WWWForm form = new WWWForm();

        form.AddField("enemy_type", enemy_type.ToString());
        form.AddField("uniq_id", uniq_id.ToString());
        form.AddField("pos_x", pos_x.ToString());
        form.AddField("pos_y", pos_y.ToString());
        

        // The object initializer runs after the ServerWebRequest constructor, so sessionExist and
        // ServerType set here overwrite whatever that constructor assigned.
        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiBattlePartyList" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiBattlePartyListResponse();
    }
}

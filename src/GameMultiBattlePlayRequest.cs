/*
 * Builds the request that starts a multi-battle, sending the target's enemy type, unique id and
 * position plus the chosen party_id. Create is the public entry, because the constructor is
 * private and also wires up the request and response factory delegates. RequestFactory uses
 * NetworkContext.baseURL and calls RequestFactory_Common, which writes the five fields and returns
 * a ServerWebRequest. ResponseFactory makes a new GameMultiBattlePlayResponse.
 */
using UnityEngine;

public class GameMultiBattlePlayRequest : ServerWebRequestFunctions
{
    public int enemy_type;
    public long uniq_id;
    public int pos_x;
    public int pos_y;
    public int party_id;

    /// <summary>
    /// The first four parameters match the info and party list requests, so a caller can forward
    /// the same values and add the party_id.
    /// </summary>
    private GameMultiBattlePlayRequest(int enemy_type , long uniq_id , int pos_x , int pos_y , int party_id)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.enemy_type = enemy_type;
        this.uniq_id = uniq_id;
        this.pos_x = pos_x;
        this.pos_y = pos_y;
        this.party_id = party_id;
    }


    public static GameMultiBattlePlayRequest Create(int enemy_type , long uniq_id , int pos_x , int pos_y , int party_id)
    {
        return new GameMultiBattlePlayRequest(enemy_type , uniq_id , pos_x , pos_y , party_id);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiBattlePlay.do";
        WWWForm form = new WWWForm();

        form.AddField("enemy_type", enemy_type.ToString());
        form.AddField("uniq_id", uniq_id.ToString());
        form.AddField("pos_x", pos_x.ToString());
        form.AddField("pos_y", pos_y.ToString());
        // party_id is the only field this request sends beyond those three sibling requests, and
        // it is an int, not a long like uniq_id.
        form.AddField("party_id", party_id.ToString());
        

        // sessionExist is set to true and ServerType to SERVER_TYPE.SIM, the same values every
        // request in this set uses.
        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiBattlePlay" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiBattlePlayResponse();
    }
}

/*
 * Builds the mission request to game/UserMissionVarious.do, keyed by an int mtype. Create calls
 * the private constructor, which stores mtype and hooks RequestFactory and ResponseFactory into
 * the inherited delegates. RequestFactory_Common sends mtype as the only form field, and
 * ResponseFactory returns a GameUserMissionVariousResponse.
 */
using UnityEngine;

public class GameUserMissionVariousRequest : ServerWebRequestFunctions
{
    public int mtype;

    private GameUserMissionVariousRequest(int mtype)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.mtype = mtype;
    }


    public static GameUserMissionVariousRequest Create(int mtype)
    {
        return new GameUserMissionVariousRequest(mtype);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/UserMissionVarious.do";
        WWWForm form = new WWWForm();

        // mtype is not range-checked before sending, so any int, including 0 or a negative value,
        // is sent as its decimal text.
        form.AddField("mtype", mtype.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameUserMissionVarious" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameUserMissionVariousResponse();
    }
}

/*
 * Builds the member request to game/MultiMember.do for a single int id. The private constructor
 * stores the id and registers RequestFactory and ResponseFactory, and Create is the public way to
 * build one. RequestFactory uses NetworkContext.baseURL, and ResponseFactory returns a
 * GameMultiMemberResponse.
 */
using UnityEngine;

public class GameMultiMemberRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// Being an int, this id tops out at 2147483647, while GameMultiMemberInfoRequest takes a long
    /// id under the same field name.
    /// </summary>
    public int id;

    private GameMultiMemberRequest(int id)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.id = id;
    }


    public static GameMultiMemberRequest Create(int id)
    {
        return new GameMultiMemberRequest(id);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiMember.do";
        WWWForm form = new WWWForm();

        // The form key is "id", the same key the long-based member info request uses.
        form.AddField("id", id.ToString());
        

        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiMember" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiMemberResponse();
    }
}

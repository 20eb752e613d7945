/*
 * Sends a party setup to game/MultiBattlePartySet.do. The setup is a party number pt_no, the long
 * values c1, g1 and u1 to u5, the int values p1 to p5, and l_pos. Create passes all fourteen
 * values through the private constructor into public fields. RequestFactory_Common later writes
 * each field into the form under the same name, so the form keys match the member names one for
 * one. RequestFactory fixes the base URL to NetworkContext.baseURL, and ResponseFactory yields a
 * GameMultiBattlePartySetResponse.
 */
using UnityEngine;

public class GameMultiBattlePartySetRequest : ServerWebRequestFunctions
{
    public int pt_no;
    public long c1;
    public long g1;
    public long u1;
    public long u2;
    public long u3;
    public long u4;
    public long u5;
    public int p1;
    public int p2;
    public int p3;
    public int p4;
    public int p5;
    public int l_pos;

    /// <summary>
    /// An int converts implicitly to long, so a p value passed by position into a u slot still
    /// compiles; only a long put in an int slot is rejected.
    /// </summary>
    private GameMultiBattlePartySetRequest(int pt_no , long c1 , long g1 , long u1 , long u2 , long u3 , long u4 , long u5 , int p1 , int p2 , int p3 , int p4 , int p5 , int l_pos)
    {
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.pt_no = pt_no;
        this.c1 = c1;
        this.g1 = g1;
        this.u1 = u1;
        this.u2 = u2;
        this.u3 = u3;
        this.u4 = u4;
        this.u5 = u5;
        this.p1 = p1;
        this.p2 = p2;
        this.p3 = p3;
        this.p4 = p4;
        this.p5 = p5;
        this.l_pos = l_pos;
    }


    public static GameMultiBattlePartySetRequest Create(int pt_no , long c1 , long g1 , long u1 , long u2 , long u3 , long u4 , long u5 , int p1 , int p2 , int p3 , int p4 , int p5 , int l_pos)
    {
        return new GameMultiBattlePartySetRequest(pt_no , c1 , g1 , u1 , u2 , u3 , u4 , u5 , p1 , p2 , p3 , p4 , p5 , l_pos);
    }
    
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string reqURL = stBaseURL + "game/MultiBattlePartySet.do";
        WWWForm form = new WWWForm();

        // Every value goes out as its decimal text, for example a pt_no of 2 becomes the string
        // "2" and a u1 of 9000000000 stays exact because the field is long.
        form.AddField("pt_no", pt_no.ToString());
        form.AddField("c1", c1.ToString());
        form.AddField("g1", g1.ToString());
        form.AddField("u1", u1.ToString());
        form.AddField("u2", u2.ToString());
        form.AddField("u3", u3.ToString());
        form.AddField("u4", u4.ToString());
        form.AddField("u5", u5.ToString());
        form.AddField("p1", p1.ToString());
        form.AddField("p2", p2.ToString());
        form.AddField("p3", p3.ToString());
        form.AddField("p4", p4.ToString());
        form.AddField("p5", p5.ToString());
        form.AddField("l_pos", l_pos.ToString());
        

        // The tag string and the URL path must be edited together when the endpoint changes, since
        // both spell out the same call name.
        return new ServerWebRequest(reqURL, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiBattlePartySet" , funcs){ sessionExist = true, ServerType = SERVER_TYPE.SIM };
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate,
        ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
        ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory()
    {
        return new GameMultiBattlePartySetResponse();
    }
}

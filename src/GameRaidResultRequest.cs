/// <summary>
/// Sends a raid result to game/RaidResult.do using the same Create, constructor-registered
/// delegates and RequestFactory_Common path as the quest result requests, but with only seven
/// fields. prize is the only one sent as a repeated key.
/// </summary>
public class GameRaidResultRequest : ServerWebRequestFunctions {
    // Public fields
    public int rslt;
    /// <summary>
    /// bid is the only long field here. Its ToString produces the full 64-bit decimal value, so
    /// values beyond the int range are sent intact.
    /// </summary>
    public long bid;
    public int damage;
    public int[] prize;
    public int pt;
    public int con;
    public int time;
    
    // Constructors
    private GameRaidResultRequest(int rslt, long bid, int damage, int[] prize, int pt, int con, int time) {
        // Field assignments
        this.ReqFactoryDelegate = this.RequestFactory;
        this.RespFactoryDelegate = ResponseFactory;
        this.rslt = rslt;
        this.bid = bid;
        this.damage = damage;
        // prize is stored by reference, so later edits by the caller still reach the form.
        this.prize = prize;
        this.pt = pt;
        this.con = con;
        this.time = time;
    }
    
    public static GameRaidResultRequest Create(int rslt, long bid, int damage, int[] prize, 
        int pt, int con, int time) {
        // Arguments are positional in the order rslt, bid, damage, prize, pt, con, time.
        return new GameRaidResultRequest(rslt, bid, damage, prize, pt, con, time);
    }
    
    // Methods
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, 
        ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
        ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, 
        ServerWebRequestFunctions funcs, string stBaseURL) {
        // No separator is inserted, so stBaseURL must end with "/".
        string url = stBaseURL + "game/RaidResult.do";
        
        // Build form with fields and prize array
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        form.AddField("rslt", this.rslt.ToString());
        form.AddField("bid", this.bid.ToString());
        form.AddField("damage", this.damage.ToString());
        // Each element adds one "prize" key between damage and pt; for example, {9} adds one
        // entry. Null adds none.
        if (this.prize != null) {
            foreach (int prizeId in this.prize) {
                form.AddField("prize", prizeId.ToString());
            }
        }
        form.AddField("pt", this.pt.ToString());
        form.AddField("con", this.con.ToString());
        form.AddField("time", this.time.ToString());
        
        // Create and configure the web request
        ServerWebRequest request = new ServerWebRequest(
            url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, 
            "GameRaidResult", funcs);
        // These flags mark the request as session-bound and aimed at the SIM server, the same as
        // the quest requests.
        request.sessionExist = true;
        request.ServerType = SERVER_TYPE.SIM;
        
        return request;
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, 
        ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
        ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
        // Takes the base URL from NetworkContext.baseURL when called.
        return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, 
            errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory() {
        // Stored in RespFactoryDelegate by the constructor. It returns a new
        // GameRaidResultResponse on every call.
        return new GameRaidResultResponse();
    }
}

/// <summary>
/// Builds the form for game/QuestSeihaResult.do along the same path as the plain quest result
/// request. Create forwards to the private constructor, which also registers RequestFactory and
/// ResponseFactory on the base. RequestFactory then adds NetworkContext.baseURL and calls
/// RequestFactory_Common, which writes the fields into a WWWForm wrapped in a session-flagged
/// ServerWebRequest of type SIM. It sends fewer keys: there is no con, prize, shit, time, shp, ivd,
/// spd or spa, so ua and sa are the only repeated fields.
/// </summary>
public class GameQuestSeihaResultRequest : ServerWebRequestFunctions {
    // Public fields
    public int pt;
    public int qid;
    public int rslt;
    public int wave;
    public int dmg;
    public int atks;
    public int shts;
    public int defs;
    public int brvs;
    public int cnns;
    public int mind;
    public int smind;
    public int ship;
    public int uc;
    /// <summary>
    /// ua is sent as one "ua" form field per element, placed after uc. A null or empty array sends
    /// no ua key.
    /// </summary>
    public int[] ua;
    public int sc;
    /// <summary>
    /// sa is handled the same way, placed after sc, and sc is not checked against sa's length.
    /// </summary>
    public int[] sa;
    public int crt;
    public int skf;
    public int dead;
    public int sdm;
    public int chain;
    public int paa;
    public int poa;
    public int bla;
    public int sla;
    public int par;
    public int por;
    public int blr;
    public int slr;
    public int area;
    public int def;
    public int avi;
    public int speed;
    public int auto;
    
    // Constructors
    private GameQuestSeihaResultRequest(int pt, int qid, int rslt, int wave, int dmg, int atks, 
        int shts, int defs, int brvs, int cnns, int mind, int smind, int ship, int uc, 
        int[] ua, int sc, int[] sa, int crt, int skf, int dead, int sdm, int chain, 
        int paa, int poa, int bla, int sla, int par, int por, int blr, int slr, int area, 
        int def, int avi, int speed, int auto) {
        // Field assignments
        this.ReqFactoryDelegate = this.RequestFactory;
        // ResponseFactory is static, so this delegate always produces a fresh
        // GameQuestSeihaResultResponse, whatever this instance's fields hold.
        this.RespFactoryDelegate = ResponseFactory;
        this.pt = pt;
        this.qid = qid;
        this.rslt = rslt;
        this.wave = wave;
        this.dmg = dmg;
        this.atks = atks;
        this.shts = shts;
        this.defs = defs;
        this.brvs = brvs;
        this.cnns = cnns;
        this.mind = mind;
        this.smind = smind;
        this.ship = ship;
        this.uc = uc;
        // The arrays are kept by reference, so the caller's later edits to ua or sa before form
        // building are what get sent.
        this.ua = ua;
        this.sc = sc;
        this.sa = sa;
        this.crt = crt;
        this.skf = skf;
        this.dead = dead;
        this.sdm = sdm;
        this.chain = chain;
        this.paa = paa;
        this.poa = poa;
        this.bla = bla;
        this.sla = sla;
        this.par = par;
        this.por = por;
        this.blr = blr;
        this.slr = slr;
        this.area = area;
        this.def = def;
        this.avi = avi;
        this.speed = speed;
        this.auto = auto;
    }
    
    /// <summary>
    /// This is the only public way in. Its 35 parameters are positional, and the order differs from
    /// GameQuestResultRequest.Create because several fields are missing, so calls cannot be copied
    /// between the two.
    /// </summary>
    public static GameQuestSeihaResultRequest Create(int pt, int qid, int rslt, int wave, 
        int dmg, int atks, int shts, int defs, int brvs, int cnns, int mind, int smind, 
        int ship, int uc, int[] ua, int sc, int[] sa, int crt, int skf, int dead, int sdm, 
        int chain, int paa, int poa, int bla, int sla, int par, int por, int blr, int slr, 
        int area, int def, int avi, int speed, int auto) {
        return new GameQuestSeihaResultRequest(pt, qid, rslt, wave, dmg, atks, shts, defs, 
            brvs, cnns, mind, smind, ship, uc, ua, sc, sa, crt, skf, dead, sdm, chain, paa, 
            poa, bla, sla, par, por, blr, slr, area, def, avi, speed, auto);
    }
    
    // Methods
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, 
        ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
        ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, 
        ServerWebRequestFunctions funcs, string stBaseURL) {
        // The relative path is appended directly, so stBaseURL needs a trailing "/" for the URL to
        // resolve to game/QuestSeihaResult.do.
        string url = stBaseURL + "game/QuestSeihaResult.do";
        
        // Build form with all fields and arrays
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // Keys match the field names one to one, and the call order fixes the field order in the
        // request body.
        form.AddField("pt", this.pt.ToString());
        form.AddField("qid", this.qid.ToString());
        form.AddField("rslt", this.rslt.ToString());
        form.AddField("wave", this.wave.ToString());
        form.AddField("dmg", this.dmg.ToString());
        form.AddField("atks", this.atks.ToString());
        form.AddField("shts", this.shts.ToString());
        form.AddField("defs", this.defs.ToString());
        form.AddField("brvs", this.brvs.ToString());
        form.AddField("cnns", this.cnns.ToString());
        form.AddField("mind", this.mind.ToString());
        form.AddField("smind", this.smind.ToString());
        form.AddField("ship", this.ship.ToString());
        form.AddField("uc", this.uc.ToString());
        // For example, ua {12, 40, 5} adds three "ua" entries in array order. The null check keeps
        // foreach from throwing when no array was given.
        if (this.ua != null) {
            foreach (int unitId in this.ua) {
                form.AddField("ua", unitId.ToString());
            }
        }
        // The count goes in before its array, as with uc and ua above.
        form.AddField("sc", this.sc.ToString());
        if (this.sa != null) {
            foreach (int skillId in this.sa) {
                form.AddField("sa", skillId.ToString());
            }
        }
        form.AddField("crt", this.crt.ToString());
        form.AddField("skf", this.skf.ToString());
        form.AddField("dead", this.dead.ToString());
        form.AddField("sdm", this.sdm.ToString());
        form.AddField("chain", this.chain.ToString());
        form.AddField("paa", this.paa.ToString());
        form.AddField("poa", this.poa.ToString());
        form.AddField("bla", this.bla.ToString());
        form.AddField("sla", this.sla.ToString());
        form.AddField("par", this.par.ToString());
        form.AddField("por", this.por.ToString());
        form.AddField("blr", this.blr.ToString());
        form.AddField("slr", this.slr.ToString());
        form.AddField("area", this.area.ToString());
        form.AddField("def", this.def.ToString());
        form.AddField("avi", this.avi.ToString());
        form.AddField("speed", this.speed.ToString());
        form.AddField("auto", this.auto.ToString());
        
        // Create and configure the web request
        ServerWebRequest request = new ServerWebRequest(
            url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, 
            "GameQuestSeihaResult", funcs);
        // Set after construction, so these values override any defaults the ServerWebRequest
        // constructor may apply.
        request.sessionExist = true;
        request.ServerType = SERVER_TYPE.SIM;
        
        return request;
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, 
        ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
        ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
        // Reads NetworkContext.baseURL when the request is built, not when Create was called. Use
        // RequestFactory_Common directly to target a different base.
        return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, 
            errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    public static ServerWebResponse ResponseFactory() {
        return new GameQuestSeihaResultResponse();
    }
}

/// <summary>
/// Packages a quest result as a POST form for the game/QuestResult.do endpoint. Callers get an
/// instance only through the static Create, which passes every argument unchanged to the private
/// constructor. The constructor also stores RequestFactory and ResponseFactory in the delegate
/// slots inherited from ServerWebRequestFunctions, so code holding only the base type can build the
/// request and a matching response object. RequestFactory supplies NetworkContext.baseURL and hands
/// off to RequestFactory_Common, which copies the fields into a WWWForm in a fixed order and wraps
/// it in a ServerWebRequest set for a session and the SIM server type. Because the fields are
/// public, they can be changed after Create and before the form is built.
/// </summary>
public class GameQuestResultRequest : ServerWebRequestFunctions {
    // Public fields
    public int pt;
    public int qid;
    public int rslt;
    public int con;
    public int wave;
    /// <summary>
    /// prize is not sent as a single value: each element becomes its own "prize" form field. A null
    /// or empty array adds no prize key at all.
    /// </summary>
    public int[] prize;
    public int dmg;
    public int atks;
    public int shts;
    public int defs;
    public int brvs;
    public int cnns;
    public int shit;
    public int mind;
    public int smind;
    public int ship;
    public int uc;
    /// <summary>
    /// ua and sa go out as repeated fields the same way as prize. Each comes right after its count
    /// field, uc or sc, and those counts are sent exactly as given rather than taken from the array
    /// lengths.
    /// </summary>
    public int[] ua;
    public int sc;
    public int[] sa;
    public int crt;
    public int time;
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
    public int shp;
    public int ivd;
    public int spd;
    public int spa;
    
    // Constructors
    private GameQuestResultRequest(int pt, int qid, int rslt, int con, int wave, int[] prize, 
        int dmg, int atks, int shts, int defs, int brvs, int cnns, int shit, int mind, 
        int smind, int ship, int uc, int[] ua, int sc, int[] sa, int crt, int time, 
        int skf, int dead, int sdm, int chain, int paa, int poa, int bla, int sla, 
        int par, int por, int blr, int slr, int area, int def, int avi, int speed, 
        int auto, int shp, int ivd, int spd, int spa) {
        // Field assignments
        this.ReqFactoryDelegate = this.RequestFactory;
        // No instance is captured here because ResponseFactory is static. Each call yields a new
        // GameQuestResultResponse that does not depend on this request's fields.
        this.RespFactoryDelegate = ResponseFactory;
        this.pt = pt;
        this.qid = qid;
        this.rslt = rslt;
        this.con = con;
        this.wave = wave;
        // Only the array reference is stored, not a copy. Changes the caller makes to prize, ua or
        // sa before the form is built therefore show up in the request.
        this.prize = prize;
        this.dmg = dmg;
        this.atks = atks;
        this.shts = shts;
        this.defs = defs;
        this.brvs = brvs;
        this.cnns = cnns;
        this.shit = shit;
        this.mind = mind;
        this.smind = smind;
        this.ship = ship;
        this.uc = uc;
        this.ua = ua;
        this.sc = sc;
        this.sa = sa;
        this.crt = crt;
        this.time = time;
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
        this.shp = shp;
        this.ivd = ivd;
        this.spd = spd;
        this.spa = spa;
    }
    
    /// <summary>
    /// The constructor is private, so this is the only way to build the request from outside. Its
    /// 43 parameters are positional, and most are int, so two swapped neighbours still compile.
    /// </summary>
    public static GameQuestResultRequest Create(int pt, int qid, int rslt, int con, int wave, 
        int[] prize, int dmg, int atks, int shts, int defs, int brvs, int cnns, int shit, 
        int mind, int smind, int ship, int uc, int[] ua, int sc, int[] sa, int crt, int time, 
        int skf, int dead, int sdm, int chain, int paa, int poa, int bla, int sla, int par, 
        int por, int blr, int slr, int area, int def, int avi, int speed, int auto, int shp, 
        int ivd, int spd, int spa) {
        return new GameQuestResultRequest(pt, qid, rslt, con, wave, prize, dmg, atks, shts, 
            defs, brvs, cnns, shit, mind, smind, ship, uc, ua, sc, sa, crt, time, skf, dead, 
            sdm, chain, paa, poa, bla, sla, par, por, blr, slr, area, def, avi, speed, auto, 
            shp, ivd, spd, spa);
    }
    
    // Methods
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, 
        ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
        ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, 
        ServerWebRequestFunctions funcs, string stBaseURL) {
        // The path is appended with no separator added, so stBaseURL must already end with "/"; a
        // base ending in "/" yields ".../game/QuestResult.do".
        string url = stBaseURL + "game/QuestResult.do";
        
        // Build form with all fields and arrays
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // The order of the AddField calls sets the order of the fields in the body. Each int is
        // turned into a string with ToString before it is added.
        form.AddField("pt", this.pt.ToString());
        form.AddField("qid", this.qid.ToString());
        form.AddField("rslt", this.rslt.ToString());
        form.AddField("con", this.con.ToString());
        form.AddField("wave", this.wave.ToString());
        // For example, prize {3, 7} adds "prize"=3 and then "prize"=7 between wave and dmg.
        // Skipping on null keeps foreach from throwing on a missing array.
        if (this.prize != null) {
            foreach (int prizeId in this.prize) {
                form.AddField("prize", prizeId.ToString());
            }
        }
        form.AddField("dmg", this.dmg.ToString());
        form.AddField("atks", this.atks.ToString());
        form.AddField("shts", this.shts.ToString());
        form.AddField("defs", this.defs.ToString());
        form.AddField("brvs", this.brvs.ToString());
        form.AddField("cnns", this.cnns.ToString());
        form.AddField("shit", this.shit.ToString());
        form.AddField("mind", this.mind.ToString());
        form.AddField("smind", this.smind.ToString());
        form.AddField("ship", this.ship.ToString());
        form.AddField("uc", this.uc.ToString());
        if (this.ua != null) {
            foreach (int unitId in this.ua) {
                form.AddField("ua", unitId.ToString());
            }
        }
        form.AddField("sc", this.sc.ToString());
        if (this.sa != null) {
            foreach (int skillId in this.sa) {
                form.AddField("sa", skillId.ToString());
            }
        }
        form.AddField("crt", this.crt.ToString());
        form.AddField("time", this.time.ToString());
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
        form.AddField("shp", this.shp.ToString());
        form.AddField("ivd", this.ivd.ToString());
        form.AddField("spd", this.spd.ToString());
        form.AddField("spa", this.spa.ToString());
        
        // Create and configure the web request
        ServerWebRequest request = new ServerWebRequest(
            url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, 
            "GameQuestResult", funcs);
        // Both flags are assigned after the constructor runs, so these values win over anything
        // the ServerWebRequest constructor may have set.
        request.sessionExist = true;
        request.ServerType = SERVER_TYPE.SIM;
        
        return request;
    }
    
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, 
        ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, 
        ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs) {
        // The only difference from calling RequestFactory_Common directly is the base URL. It is
        // read from NetworkContext.baseURL at the moment of the call, not when Create ran.
        return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, 
            errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }
    
    /// <summary>
    /// This is the method the constructor stores in RespFactoryDelegate.
    /// </summary>
    public static ServerWebResponse ResponseFactory() {
        return new GameQuestResultResponse();
    }
}

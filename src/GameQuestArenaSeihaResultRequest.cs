/// <summary>
/// Builds the game server request that reports an arena quest result. Create is the only way in,
/// and the constructor wires the inherited request and response factory delegates to this type.
/// RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, which posts each scalar
/// field as a decimal string under its own name. It sends the two arrays ua and sa as repeated
/// keys. The result is a ServerWebRequest that needs a session and targets SERVER_TYPE.SIM, with
/// replies parsed into GameQuestArenaSeihaResultResponse.
/// </summary>
public class GameQuestArenaSeihaResultRequest : ServerWebRequestFunctions
{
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
	/// <summary>
	/// uc and ua travel as a pair, as do sc and sa, but nothing here ties uc to ua.Length or sc to
	/// sa.Length; each count is sent exactly as supplied.
	/// </summary>
	public int uc;
	/// <summary>
	/// The constructor stores the caller's array reference, not a copy, so edits the caller makes
	/// before the form is built change what is sent.
	/// </summary>
	public int[] ua;
	public int sc;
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

	private GameQuestArenaSeihaResultRequest(int pt, int qid, int rslt, int wave, int dmg, int atks, int shts, int defs, int brvs, int cnns, int mind, int smind, int ship, int uc, int[] ua, int sc, int[] sa, int crt, int skf, int dead, int sdm, int chain, int paa, int poa, int bla, int sla, int par, int por, int blr, int slr, int area, int def, int avi, int speed, int auto)
	{
		// Delegates are assigned first so the base class can create the request and response
		// without knowing this concrete type.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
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
	/// All parameters are positional ints apart from the two arrays, so a swapped argument compiles
	/// without error; keep the order identical to the constructor.
	/// </summary>
	public static GameQuestArenaSeihaResultRequest Create(int pt, int qid, int rslt, int wave, int dmg, int atks, int shts, int defs, int brvs, int cnns, int mind, int smind, int ship, int uc, int[] ua, int sc, int[] sa, int crt, int skf, int dead, int sdm, int chain, int paa, int poa, int bla, int sla, int par, int por, int blr, int slr, int area, int def, int avi, int speed, int auto)
	{
		return new GameQuestArenaSeihaResultRequest(pt, qid, rslt, wave, dmg, atks, shts, defs, brvs, cnns, mind, smind, ship, uc, ua, sc, sa, crt, skf, dead, sdm, chain, paa, poa, bla, sla, par, por, blr, slr, area, def, avi, speed, auto);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// No separator is added, so stBaseURL must already end with one.
		string url = stBaseURL + "game/QuestArenaSeihaResult.do";
		var wWWForm = new UnityEngine.WWWForm();
		wWWForm.AddField("pt", pt.ToString());
		wWWForm.AddField("qid", qid.ToString());
		wWWForm.AddField("rslt", rslt.ToString());
		wWWForm.AddField("wave", wave.ToString());
		wWWForm.AddField("dmg", dmg.ToString());
		wWWForm.AddField("atks", atks.ToString());
		wWWForm.AddField("shts", shts.ToString());
		wWWForm.AddField("defs", defs.ToString());
		wWWForm.AddField("brvs", brvs.ToString());
		wWWForm.AddField("cnns", cnns.ToString());
		wWWForm.AddField("mind", mind.ToString());
		wWWForm.AddField("smind", smind.ToString());
		wWWForm.AddField("ship", ship.ToString());
		wWWForm.AddField("uc", uc.ToString());
		// Each element becomes its own "ua" field, in array order, for example ua {3, 7} posts
		// ua=3 then ua=7. A null or empty array posts no "ua" key at all, while "uc" is still sent
		// above.
		if (ua != null && ua.Length > 0)
		{
			foreach (int item in ua)
			{
				wWWForm.AddField("ua", item.ToString());
			}
		}
		wWWForm.AddField("sc", sc.ToString());
		// Same repeated-key scheme as ua: sa {5} posts one sa=5, and a null or empty sa omits the
		// key while "sc" is still posted.
		if (sa != null && sa.Length > 0)
		{
			foreach (int item2 in sa)
			{
				wWWForm.AddField("sa", item2.ToString());
			}
		}
		// The remaining scalars follow in a fixed order; WWWForm keeps insertion order, so moving
		// these lines reorders the body but not the keys.
		wWWForm.AddField("crt", crt.ToString());
		wWWForm.AddField("skf", skf.ToString());
		wWWForm.AddField("dead", dead.ToString());
		wWWForm.AddField("sdm", sdm.ToString());
		wWWForm.AddField("chain", chain.ToString());
		wWWForm.AddField("paa", paa.ToString());
		wWWForm.AddField("poa", poa.ToString());
		wWWForm.AddField("bla", bla.ToString());
		wWWForm.AddField("sla", sla.ToString());
		wWWForm.AddField("par", par.ToString());
		wWWForm.AddField("por", por.ToString());
		wWWForm.AddField("blr", blr.ToString());
		wWWForm.AddField("slr", slr.ToString());
		wWWForm.AddField("area", area.ToString());
		wWWForm.AddField("def", def.ToString());
		wWWForm.AddField("avi", avi.ToString());
		wWWForm.AddField("speed", speed.ToString());
		wWWForm.AddField("auto", auto.ToString());
		// The label string names the request separately from the URL path.
		return new ServerWebRequest(url, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestArenaSeihaResult", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	/// <summary>
	/// Binds the common builder to NetworkContext.baseURL; this is the method the constructor
	/// stores in ReqFactoryDelegate.
	/// </summary>
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// Stateless factory returning a new, unfilled response object for each request.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameQuestArenaSeihaResultResponse();
	}
}

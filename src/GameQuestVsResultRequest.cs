/// <summary>
/// Builds the game server request that reports a versus quest result. Instances come only from
/// Create, and the constructor registers RequestFactory and ResponseFactory with the inherited
/// delegates. RequestFactory calls RequestFactory_Common with NetworkContext.baseURL. That method
/// posts every scalar field as a decimal string under its own name and the ua array as one repeated
/// key per element. It returns a ServerWebRequest that needs a session and targets SERVER_TYPE.SIM,
/// and GameQuestVsResultResponse receives the reply.
/// </summary>
public class GameQuestVsResultRequest : ServerWebRequestFunctions
{
	public int pt;

	public int qid;

	public int rslt;

	public int con;

	public int wave;

	public int dmg;

	public int atks;

	public int shts;

	public int defs;

	public int brvs;

	public int cnns;

	public int shit;

	public int mind;

	/// <summary>
	/// uc is posted as given; it is not derived from ua, so a caller must keep the two consistent
	/// itself.
	/// </summary>
	public int uc;

	/// <summary>
	/// Holds the caller's array reference rather than a copy, so later changes to that array before
	/// the form is built are sent.
	/// </summary>
	public int[] ua;

	public int crt;

	public int time;

	public int skf;

	public int dead;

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

	/// <summary>
	/// speed and spd are separate fields posted under separate keys, so both must be supplied.
	/// </summary>
	public int speed;

	public int auto;

	public int spd;

	public int spa;

	private GameQuestVsResultRequest(int pt, int qid, int rslt, int con, int wave, int dmg, int atks, int shts, int defs, int brvs, int cnns, int shit, int mind, int uc, int[] ua, int crt, int time, int skf, int dead, int paa, int poa, int bla, int sla, int par, int por, int blr, int slr, int area, int def, int avi, int speed, int auto, int spd, int spa)
	{
		// Setting these inherited delegates lets the base class build this request and its
		// response generically.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.pt = pt;
		this.qid = qid;
		this.rslt = rslt;
		this.con = con;
		this.wave = wave;
		this.dmg = dmg;
		this.atks = atks;
		this.shts = shts;
		this.defs = defs;
		this.brvs = brvs;
		this.cnns = cnns;
		this.shit = shit;
		this.mind = mind;
		this.uc = uc;
		this.ua = ua;
		this.crt = crt;
		this.time = time;
		this.skf = skf;
		this.dead = dead;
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
		this.spd = spd;
		this.spa = spa;
	}

	/// <summary>
	/// The parameter list is long and almost all int, so a misordered argument compiles silently;
	/// keep it in step with the constructor and the field list.
	/// </summary>
	public static GameQuestVsResultRequest Create(int pt, int qid, int rslt, int con, int wave, int dmg, int atks, int shts, int defs, int brvs, int cnns, int shit, int mind, int uc, int[] ua, int crt, int time, int skf, int dead, int paa, int poa, int bla, int sla, int par, int por, int blr, int slr, int area, int def, int avi, int speed, int auto, int spd, int spa)
	{
		return new GameQuestVsResultRequest(pt, qid, rslt, con, wave, dmg, atks, shts, defs, brvs, cnns, shit, mind, uc, ua, crt, time, skf, dead, paa, poa, bla, sla, par, por, blr, slr, area, def, avi, speed, auto, spd, spa);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Concatenated with no separator, so stBaseURL must end with one.
		string url = stBaseURL + "game/QuestVsResult.do";
		var wWWForm = new UnityEngine.WWWForm();
		wWWForm.AddField("pt", pt.ToString());
		wWWForm.AddField("qid", qid.ToString());
		wWWForm.AddField("rslt", rslt.ToString());
		wWWForm.AddField("con", con.ToString());
		wWWForm.AddField("wave", wave.ToString());
		wWWForm.AddField("dmg", dmg.ToString());
		wWWForm.AddField("atks", atks.ToString());
		wWWForm.AddField("shts", shts.ToString());
		wWWForm.AddField("defs", defs.ToString());
		wWWForm.AddField("brvs", brvs.ToString());
		wWWForm.AddField("cnns", cnns.ToString());
		wWWForm.AddField("shit", shit.ToString());
		wWWForm.AddField("mind", mind.ToString());
		wWWForm.AddField("uc", uc.ToString());
		// Each ua element is added as a separate "ua" field in array order, for example {2, 4, 9}
		// posts three ua values. A null or empty array posts no "ua" field, while "uc" above is
		// still sent.
		if (ua != null && ua.Length > 0)
		{
			foreach (int item in ua)
			{
				wWWForm.AddField("ua", item.ToString());
			}
		}
		// Scalars after the array keep a fixed order in the form body; the server matches them by
		// key.
		wWWForm.AddField("crt", crt.ToString());
		wWWForm.AddField("time", time.ToString());
		wWWForm.AddField("skf", skf.ToString());
		wWWForm.AddField("dead", dead.ToString());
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
		wWWForm.AddField("spd", spd.ToString());
		wWWForm.AddField("spa", spa.ToString());
		// The label string identifies the request apart from its URL; session and server type are
		// set through the object initializer.
		return new ServerWebRequest(url, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameQuestVsResult", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	/// <summary>
	/// Fixes the base URL to NetworkContext.baseURL; this is what ReqFactoryDelegate invokes.
	/// </summary>
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// Returns a fresh response object per call, to be filled from the server reply.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameQuestVsResultResponse();
	}
}

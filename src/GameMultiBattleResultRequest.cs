/// <summary>
/// Builds the game server request that reports a multi-battle result. Callers use Create, because
/// the constructor is private. The constructor points the inherited ReqFactoryDelegate and
/// RespFactoryDelegate at this instance's RequestFactory and at the static ResponseFactory.
/// RequestFactory passes NetworkContext.baseURL to RequestFactory_Common, which writes each field
/// as a decimal string form field under the same name. It then returns a ServerWebRequest marked as
/// needing a session and targeting SERVER_TYPE.SIM. The reply is parsed into a new
/// GameMultiBattleResultResponse.
/// </summary>
public class GameMultiBattleResultRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Each public field here is posted under a form key identical to its name, so renaming a field
	/// alone does not change the wire format, but changing the key string in RequestFactory_Common
	/// does.
	/// </summary>
	public int enemy_type;

	public long uniq_id;

	public int pos_x;

	public int pos_y;

	public int party_id;

	public int rslt;

	public int auto;

	public int wave;

	public int dest;

	public int dead;

	public int crt;

	public int def;

	public int avi;

	public int boss_dmg;

	public int p_dmg_one;

	public int p_atk;

	public int p_fs;

	public int p_mind;

	public int p_core;

	public int e_dmg_one;

	public int e_atk;

	public int e_fs;

	public int e_mind;

	public int e_core;

	public int assist_uid;

	public int assist_dmg;

	private GameMultiBattleResultRequest(int enemy_type, long uniq_id, int pos_x, int pos_y, int party_id, int rslt, int auto, int wave, int dest, int dead, int crt, int def, int avi, int boss_dmg, int p_dmg_one, int p_atk, int p_fs, int p_mind, int p_core, int e_dmg_one, int e_atk, int e_fs, int e_mind, int e_core, int assist_uid, int assist_dmg)
	{
		// These inherited delegates are set before any field, so the base class can build the web
		// request and its response object from this instance without knowing the concrete type.
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.enemy_type = enemy_type;
		this.uniq_id = uniq_id;
		this.pos_x = pos_x;
		this.pos_y = pos_y;
		this.party_id = party_id;
		this.rslt = rslt;
		this.auto = auto;
		this.wave = wave;
		this.dest = dest;
		this.dead = dead;
		this.crt = crt;
		this.def = def;
		this.avi = avi;
		this.boss_dmg = boss_dmg;
		this.p_dmg_one = p_dmg_one;
		this.p_atk = p_atk;
		this.p_fs = p_fs;
		this.p_mind = p_mind;
		this.p_core = p_core;
		this.e_dmg_one = e_dmg_one;
		this.e_atk = e_atk;
		this.e_fs = e_fs;
		this.e_mind = e_mind;
		this.e_core = e_core;
		this.assist_uid = assist_uid;
		this.assist_dmg = assist_dmg;
	}

	/// <summary>
	/// Static entry point; argument order must match the constructor's parameter order exactly,
	/// since every argument is an int (except uniq_id) and a swap would compile silently.
	/// </summary>
	public static GameMultiBattleResultRequest Create(int enemy_type, long uniq_id, int pos_x, int pos_y, int party_id, int rslt, int auto, int wave, int dest, int dead, int crt, int def, int avi, int boss_dmg, int p_dmg_one, int p_atk, int p_fs, int p_mind, int p_core, int e_dmg_one, int e_atk, int e_fs, int e_mind, int e_core, int assist_uid, int assist_dmg)
	{
		return new GameMultiBattleResultRequest(enemy_type, uniq_id, pos_x, pos_y, party_id, rslt, auto, wave, dest, dead, crt, def, avi, boss_dmg, p_dmg_one, p_atk, p_fs, p_mind, p_core, e_dmg_one, e_atk, e_fs, e_mind, e_core, assist_uid, assist_dmg);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Plain concatenation inserts no separator, so stBaseURL must already end with one for the
		// path to be valid.
		string url = stBaseURL + "game/MultiBattleResult.do";
		var wWWForm = new UnityEngine.WWWForm();
		wWWForm.AddField("enemy_type", enemy_type.ToString());
		// uniq_id is the only long field; it is sent with the same decimal string formatting as
		// the ints.
		wWWForm.AddField("uniq_id", uniq_id.ToString());
		wWWForm.AddField("pos_x", pos_x.ToString());
		wWWForm.AddField("pos_y", pos_y.ToString());
		wWWForm.AddField("party_id", party_id.ToString());
		wWWForm.AddField("rslt", rslt.ToString());
		wWWForm.AddField("auto", auto.ToString());
		wWWForm.AddField("wave", wave.ToString());
		wWWForm.AddField("dest", dest.ToString());
		wWWForm.AddField("dead", dead.ToString());
		wWWForm.AddField("crt", crt.ToString());
		wWWForm.AddField("def", def.ToString());
		wWWForm.AddField("avi", avi.ToString());
		wWWForm.AddField("boss_dmg", boss_dmg.ToString());
		wWWForm.AddField("p_dmg_one", p_dmg_one.ToString());
		wWWForm.AddField("p_atk", p_atk.ToString());
		wWWForm.AddField("p_fs", p_fs.ToString());
		wWWForm.AddField("p_mind", p_mind.ToString());
		wWWForm.AddField("p_core", p_core.ToString());
		wWWForm.AddField("e_dmg_one", e_dmg_one.ToString());
		wWWForm.AddField("e_atk", e_atk.ToString());
		wWWForm.AddField("e_fs", e_fs.ToString());
		wWWForm.AddField("e_mind", e_mind.ToString());
		wWWForm.AddField("e_core", e_core.ToString());
		wWWForm.AddField("assist_uid", assist_uid.ToString());
		wWWForm.AddField("assist_dmg", assist_dmg.ToString());
		// The string argument is a per-request label distinct from the URL path; sessionExist and
		// ServerType are set by the object initializer after construction.
		return new ServerWebRequest(url, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameMultiBattleResult", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	/// <summary>
	/// Signature matches the delegate stored in the constructor; it only fixes the base URL to
	/// NetworkContext.baseURL, leaving RequestFactory_Common usable with another base.
	/// </summary>
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	/// <summary>
	/// Static and stateless, so each call returns a fresh response object to be filled from the
	/// server reply.
	/// </summary>
	public static ServerWebResponse ResponseFactory()
	{
		return new GameMultiBattleResultResponse();
	}
}

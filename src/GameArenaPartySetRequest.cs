/*
 * Builds a form POST to game/ArenaPartySet.do from fifteen values: type, pt_no, g1, u1 to u5, p1
 * to p5, l_pos and cap. Create passes all of them unchanged and in the same order to the private
 * constructor, which stores them and registers the factories. RequestFactory_Common later sends
 * each value under a field name equal to its member name. The request needs a session and targets
 * the SIM server through NetworkContext.baseURL.
 */
using UnityEngine;

public class GameArenaPartySetRequest : ServerWebRequestFunctions
{
	public int type;

	public int pt_no;

	/// <summary>
	/// g1, u1 to u5 and cap are long, while type, pt_no, p1 to p5 and l_pos are int; the form code
	/// calls ToString on each, so changing one field's type only touches the field, the constructor
	/// and Create.
	/// </summary>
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

	public long cap;

	private GameArenaPartySetRequest(int type, int pt_no, long g1, long u1, long u2, long u3, long u4, long u5, int p1, int p2, int p3, int p4, int p5, int l_pos, long cap)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.type = type;
		this.pt_no = pt_no;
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
		this.cap = cap;
	}

	/// <summary>
	/// The arguments are positional and many share a type, so swapping two of them at a call site
	/// still compiles and sends the values under the wrong field names.
	/// </summary>
	public static GameArenaPartySetRequest Create(int type, int pt_no, long g1, long u1, long u2, long u3, long u4, long u5, int p1, int p2, int p3, int p4, int p5, int l_pos, long cap)
	{
		return new GameArenaPartySetRequest(type, pt_no, g1, u1, u2, u3, u4, u5, p1, p2, p3, p4, p5, l_pos, cap);
	}

	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "game/ArenaPartySet.do";
		WWWForm wWWForm = new WWWForm();
		wWWForm.AddField("type", type.ToString());
		wWWForm.AddField("pt_no", pt_no.ToString());
		// Long values keep their full range as text, so 9000000000 is sent as "9000000000".
		wWWForm.AddField("g1", g1.ToString());
		wWWForm.AddField("u1", u1.ToString());
		wWWForm.AddField("u2", u2.ToString());
		wWWForm.AddField("u3", u3.ToString());
		wWWForm.AddField("u4", u4.ToString());
		wWWForm.AddField("u5", u5.ToString());
		wWWForm.AddField("p1", p1.ToString());
		wWWForm.AddField("p2", p2.ToString());
		wWWForm.AddField("p3", p3.ToString());
		wWWForm.AddField("p4", p4.ToString());
		wWWForm.AddField("p5", p5.ToString());
		// The order of AddField calls sets the order of fields in the form; every one of the
		// fifteen members is sent, including zeros.
		wWWForm.AddField("l_pos", l_pos.ToString());
		wWWForm.AddField("cap", cap.ToString());
		return new ServerWebRequest(stURL, wWWForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaPartySet", funcs)
		{
			sessionExist = true,
			ServerType = SERVER_TYPE.SIM
		};
	}

	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

	public static ServerWebResponse ResponseFactory()
	{
		return new GameArenaPartySetResponse();
	}
}

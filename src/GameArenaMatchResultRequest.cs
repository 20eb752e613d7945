/*
 * Builds the form for the arena match result call and ties it to its response type. Callers must
 * go through Create, because the constructor is private; it stores 41 values and registers
 * RequestFactory and ResponseFactory as this object's factory delegates. RequestFactory passes
 * NetworkContext.baseURL to RequestFactory_Common. That method appends the endpoint path, writes
 * every field into a WWWForm under its own name, and returns a ServerWebRequest marked with
 * sessionExist and the SIM server type. ResponseFactory supplies an empty
 * GameArenaMatchResultResponse for the reply to be parsed into.
 */
using UnityEngine;

/// <summary>
/// Reports an arena match result (PVPResultConnector); the fields and their order match the guild
/// and revenge requests, and only the endpoint, the request name and the response type differ.
/// </summary>
public class GameArenaMatchResultRequest : ServerWebRequestFunctions
{
  /// <summary>
  /// Every field is public and is read only when RequestFactory_Common runs, so a change made after
  /// Create but before the request is built is what gets sent.
  /// </summary>
  public int user_id;
  public long log_id;
  public int rslt;
  /// <summary>
  /// The a1 to a5, ag and ac block is all long. The d1 to dc block below repeats the same layout
  /// and types.
  /// </summary>
  public long a1;
  public long a2;
  public long a3;
  public long a4;
  public long a5;
  public long ag;
  public long ac;
  /// <summary>
  /// The ak and dk blocks are int, unlike the long a and d blocks, and each is turned into text
  /// with ToString when the form is built.
  /// </summary>
  public int ak1;
  public int ak2;
  public int ak3;
  public int ak4;
  public int ak5;
  public int akg;
  public int akc;
  public long d1;
  public long d2;
  public long d3;
  public long d4;
  public long d5;
  public long dg;
  public long dc;
  public int dk1;
  public int dk2;
  public int dk3;
  public int dk4;
  public int dk5;
  public int dkg;
  public int dkc;
  /// <summary>
  /// These ten strings go into the form as they are. They are the only fields not passed through
  /// ToString.
  /// </summary>
  public string adi1;
  public string adi2;
  public string adi3;
  public string adi4;
  public string adi5;
  public string ddi1;
  public string ddi2;
  public string ddi3;
  public string ddi4;
  public string ddi5;

  /// <summary>
  /// Parameters come in exactly the field order. Many neighbours share a type, so two swapped
  /// arguments still compile and quietly send values under the wrong form names.
  /// </summary>
  private GameArenaMatchResultRequest( int user_id, long log_id, int rslt, long a1, long a2, long a3, long a4, long a5, long ag, long ac, int ak1, int ak2, int ak3, int ak4, int ak5, int akg, int akc, long d1, long d2, long d3, long d4, long d5, long dg, long dc, int dk1, int dk2, int dk3, int dk4, int dk5, int dkg, int dkc, string adi1, string adi2, string adi3, string adi4, string adi5, string ddi1, string ddi2, string ddi3, string ddi4, string ddi5 )
  {
    // The delegates are set before any field is copied. They are how the request machinery reaches
    // RequestFactory and ResponseFactory on this instance.
    ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( RequestFactory );
    RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate( ResponseFactory );
    this.user_id = user_id;
    this.log_id = log_id;
    this.rslt = rslt;
    this.a1 = a1;
    this.a2 = a2;
    this.a3 = a3;
    this.a4 = a4;
    this.a5 = a5;
    this.ag = ag;
    this.ac = ac;
    this.ak1 = ak1;
    this.ak2 = ak2;
    this.ak3 = ak3;
    this.ak4 = ak4;
    this.ak5 = ak5;
    this.akg = akg;
    this.akc = akc;
    this.d1 = d1;
    this.d2 = d2;
    this.d3 = d3;
    this.d4 = d4;
    this.d5 = d5;
    this.dg = dg;
    this.dc = dc;
    this.dk1 = dk1;
    this.dk2 = dk2;
    this.dk3 = dk3;
    this.dk4 = dk4;
    this.dk5 = dk5;
    this.dkg = dkg;
    this.dkc = dkc;
    this.adi1 = adi1;
    this.adi2 = adi2;
    this.adi3 = adi3;
    this.adi4 = adi4;
    this.adi5 = adi5;
    this.ddi1 = ddi1;
    this.ddi2 = ddi2;
    this.ddi3 = ddi3;
    this.ddi4 = ddi4;
    this.ddi5 = ddi5;
  }

  /// <summary>
  /// This is the only public way to get an instance. It forwards all 41 arguments unchanged, in the
  /// same order.
  /// </summary>
  public static GameArenaMatchResultRequest Create( int user_id, long log_id, int rslt, long a1, long a2, long a3, long a4, long a5, long ag, long ac, int ak1, int ak2, int ak3, int ak4, int ak5, int akg, int akc, long d1, long d2, long d3, long d4, long d5, long dg, long dc, int dk1, int dk2, int dk3, int dk4, int dk5, int dkg, int dkc, string adi1, string adi2, string adi3, string adi4, string adi5, string ddi1, string ddi2, string ddi3, string ddi4, string ddi5 )
  {
    return new GameArenaMatchResultRequest( user_id, log_id, rslt, a1, a2, a3, a4, a5, ag, ac, ak1, ak2, ak3, ak4, ak5, akg, akc, d1, d2, d3, d4, d5, dg, dc, dk1, dk2, dk3, dk4, dk5, dkg, dkc, adi1, adi2, adi3, adi4, adi5, ddi1, ddi2, ddi3, ddi4, ddi5 );
  }

  public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
  {
    // The path is joined to stBaseURL by plain concatenation, so any trailing slash has to come
    // from the base URL.
    string url = stBaseURL + "game/ArenaMatchResult.do";
    WWWForm wwwForm = new WWWForm();
    wwwForm.AddField( "user_id", user_id.ToString() );
    wwwForm.AddField( "log_id", log_id.ToString() );
    wwwForm.AddField( "rslt", rslt.ToString() );
    wwwForm.AddField( "a1", a1.ToString() );
    wwwForm.AddField( "a2", a2.ToString() );
    wwwForm.AddField( "a3", a3.ToString() );
    wwwForm.AddField( "a4", a4.ToString() );
    wwwForm.AddField( "a5", a5.ToString() );
    wwwForm.AddField( "ag", ag.ToString() );
    wwwForm.AddField( "ac", ac.ToString() );
    wwwForm.AddField( "ak1", ak1.ToString() );
    wwwForm.AddField( "ak2", ak2.ToString() );
    wwwForm.AddField( "ak3", ak3.ToString() );
    wwwForm.AddField( "ak4", ak4.ToString() );
    wwwForm.AddField( "ak5", ak5.ToString() );
    wwwForm.AddField( "akg", akg.ToString() );
    wwwForm.AddField( "akc", akc.ToString() );
    wwwForm.AddField( "d1", d1.ToString() );
    wwwForm.AddField( "d2", d2.ToString() );
    wwwForm.AddField( "d3", d3.ToString() );
    wwwForm.AddField( "d4", d4.ToString() );
    wwwForm.AddField( "d5", d5.ToString() );
    wwwForm.AddField( "dg", dg.ToString() );
    wwwForm.AddField( "dc", dc.ToString() );
    wwwForm.AddField( "dk1", dk1.ToString() );
    wwwForm.AddField( "dk2", dk2.ToString() );
    wwwForm.AddField( "dk3", dk3.ToString() );
    wwwForm.AddField( "dk4", dk4.ToString() );
    wwwForm.AddField( "dk5", dk5.ToString() );
    wwwForm.AddField( "dkg", dkg.ToString() );
    wwwForm.AddField( "dkc", dkc.ToString() );
    // A null string here is passed straight to AddField. No empty-string default is applied.
    wwwForm.AddField( "adi1", adi1 );
    wwwForm.AddField( "adi2", adi2 );
    wwwForm.AddField( "adi3", adi3 );
    wwwForm.AddField( "adi4", adi4 );
    wwwForm.AddField( "adi5", adi5 );
    wwwForm.AddField( "ddi1", ddi1 );
    wwwForm.AddField( "ddi2", ddi2 );
    wwwForm.AddField( "ddi3", ddi3 );
    wwwForm.AddField( "ddi4", ddi4 );
    wwwForm.AddField( "ddi5", ddi5 );
    // The request name matches the __type that GameArenaMatchResultResponse sets. sessionExist and
    // ServerType are set through the object initializer after construction.
    return new ServerWebRequest( url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaMatchResult", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
  }

  public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
  {
    // Only this overload reads the global NetworkContext.baseURL. Calling RequestFactory_Common
    // directly lets a different base URL be used.
    return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
  }

  public static ServerWebResponse ResponseFactory()
  {
    // It is static and returns a fresh, zero-filled response on each call, so no state is shared
    // between requests.
    return new GameArenaMatchResultResponse();
  }
}

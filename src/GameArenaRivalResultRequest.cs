/*
 * Builds the form POST for game/ArenaRivalResult.do from team_id, rslt and fourteen a- and ak-
 * values stored at creation. Create calls the private constructor, which binds the inherited
 * factory delegates to RequestFactory and ResponseFactory. RequestFactory supplies
 * NetworkContext.baseURL to RequestFactory_Common, which writes the fields into a WWWForm and
 * returns a ServerWebRequest with sessionExist set and ServerType SIM.
 */
using UnityEngine;

public class GameArenaRivalResultRequest : ServerWebRequestFunctions
{
  /// <summary>
  /// Unlike the revenge and guild requests, this one sends team_id instead of user_id and log_id,
  /// and it has no d-, dk-, adi- or ddi- fields.
  /// </summary>
  public int team_id;
  public int rslt;
  public long a1;
  public long a2;
  public long a3;
  public long a4;
  public long a5;
  public long ag;
  public long ac;
  public int ak1;
  public int ak2;
  public int ak3;
  public int ak4;
  public int ak5;
  public int akg;
  public int akc;

  private GameArenaRivalResultRequest( int team_id, int rslt, long a1, long a2, long a3, long a4, long a5, long ag, long ac, int ak1, int ak2, int ak3, int ak4, int ak5, int akg, int akc )
  {
    ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate( RequestFactory );
    RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate( ResponseFactory );
    this.team_id = team_id;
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
  }

  /// <summary>
  /// Every argument after rslt sits among same-typed longs or ints, so an out-of-order call still
  /// compiles.
  /// </summary>
  public static GameArenaRivalResultRequest Create( int team_id, int rslt, long a1, long a2, long a3, long a4, long a5, long ag, long ac, int ak1, int ak2, int ak3, int ak4, int ak5, int akg, int akc )
  {
    return new GameArenaRivalResultRequest( team_id, rslt, a1, a2, a3, a4, a5, ag, ac, ak1, ak2, ak3, ak4, ak5, akg, akc );
  }

  public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
  {
    // No slash is added between the base and the path, so the base URL has to end with one.
    string url = stBaseURL + "game/ArenaRivalResult.do";
    WWWForm wwwForm = new WWWForm();
    // The form carries these key strings, not the C# identifiers, so renaming a field leaves the
    // sent key unchanged.
    wwwForm.AddField( "team_id", team_id.ToString() );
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
    return new ServerWebRequest( url, wwwForm, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GameArenaRivalResult", funcs ) { sessionExist = true, ServerType = SERVER_TYPE.SIM };
  }

  public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
  {
    // Reads the current NetworkContext.baseURL each time it is called.
    return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
  }

  public static ServerWebResponse ResponseFactory()
  {
    // Builds a fresh GameArenaRivalResultResponse on each call.
    return new GameArenaRivalResultResponse();
  }
}

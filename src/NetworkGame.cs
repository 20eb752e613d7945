/*
 * Defines five game requests on the shared request pattern. Create stores the values, and
 * RequestFactory, reached through the delegate set in the constructor, picks a base URL and calls
 * RequestFactory_Common, which appends a path under game/ and builds the WWWForm. The classes
 * differ in three ways: which base URL they use, whether that URL is upgraded to https, and
 * whether sessionExist is set. The login and account-registration requests set sessionExist to
 * false, while the stamp, banner-log and battle-menu requests set it to true. All of them target
 * SERVER_TYPE.SIM.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds the largest field set in this file, fifteen values. Every one of them is added to the form
/// in RequestFactory_Common, in declaration order.
/// </summary>
public class GameLoginRequest : ServerWebRequestFunctions{

    public string account;
    public string secure_id;
    public string check_code;
    public string uuid;
    public int lang;
    public int platform;
    public int store;
    public int is_gmtool;
    public string sv_data_ver;
    public string cl_data_ver;
    public string bank_platform_user_id;
    public string device;
    public string noah_id;
    public string asset_id_list;
    public int basedata_id;

    /// <summary>
    /// Copies each argument into the field of the same name. The argument order must match
    /// Create's, because both take many adjacent strings that the compiler cannot tell apart.
    /// </summary>
    private GameLoginRequest(string account,string secure_id,string check_code,string uuid,int lang,int platform,int store,int is_gmtool,string sv_data_ver,string cl_data_ver,string bank_platform_user_id,string device,string noah_id,string asset_id_list,int basedata_id){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.account = account;
        this.secure_id = secure_id;
        this.check_code = check_code;
        this.uuid = uuid;
        this.lang = lang;
        this.platform = platform;
        this.store = store;
        this.is_gmtool = is_gmtool;
        this.sv_data_ver = sv_data_ver;
        this.cl_data_ver = cl_data_ver;
        this.bank_platform_user_id = bank_platform_user_id;
        this.device = device;
        this.noah_id = noah_id;
        this.asset_id_list = asset_id_list;
        this.basedata_id = basedata_id;
    }

    public static GameLoginRequest Create(string account,string secure_id,string check_code,string uuid,int lang,int platform,int store,int is_gmtool,string sv_data_ver,string cl_data_ver,string bank_platform_user_id,string device,string noah_id,string asset_id_list,int basedata_id){
        return new GameLoginRequest( account, secure_id, check_code, uuid, lang, platform, store, is_gmtool, sv_data_ver, cl_data_ver, bank_platform_user_id, device, noah_id, asset_id_list, basedata_id);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        // Login goes to NetworkContext.baseURL, not commonURL, even though sessionExist is false.
        string stURL = stBaseURL + "game/Login.do";
        WWWForm frm = new WWWForm();
        frm.AddField("account",account);
        frm.AddField("secure_id",secure_id);
        frm.AddField("check_code",check_code);
        frm.AddField("uuid",uuid);
        // The int fields lang, platform, store, is_gmtool and basedata_id are sent as decimal
        // text. For example, is_gmtool 0 becomes "0".
        frm.AddField("lang",lang.ToString());
        frm.AddField("platform",platform.ToString());
        frm.AddField("store",store.ToString());
        frm.AddField("is_gmtool",is_gmtool.ToString());
        // The version strings and asset_id_list are passed through as given. Any list formatting
        // is left to the caller.
        frm.AddField("sv_data_ver",sv_data_ver);
        frm.AddField("cl_data_ver",cl_data_ver);
        frm.AddField("bank_platform_user_id",bank_platform_user_id);
        frm.AddField("device",device);
        frm.AddField("noah_id",noah_id);
        frm.AddField("asset_id_list",asset_id_list);
        frm.AddField("basedata_id",basedata_id.ToString());
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"GameLogin",funcs ){
            sessionExist = false,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:")  );
    }

    public static ServerWebResponse ResponseFactory() { return new GameLoginResponse(); }

}


/// <summary>
/// Has no fields, so Create takes no arguments and the request carries only its URL and flags.
/// </summary>
public class GameLoginStampRequest : ServerWebRequestFunctions{


    private GameLoginStampRequest(){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
    }

    public static GameLoginStampRequest Create(){
        return new GameLoginStampRequest();
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "game/LoginStamp.do";
        // The form is left empty because this request has no values to send.
        WWWForm frm = new WWWForm();
        // sessionExist is true here, unlike GameLoginRequest.
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"GameLoginStamp",funcs ){
            sessionExist = true,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.baseURL  );
    }

    public static ServerWebResponse ResponseFactory() { return new GameLoginStampResponse(); }

}


/// <summary>
/// Registers an account from device details and a logo display time. It posts to the common server,
/// not the game base URL, despite its game/ path.
/// </summary>
public class GameRegistAccountRequest : ServerWebRequestFunctions{

    public string uuid;
    public int platform;
    public string device;
    public string bank_platform_user_id;
    public string device_id;
    /// <summary>
    /// logo_disp_tm is a long, so values beyond the int range fit.
    /// </summary>
    public long logo_disp_tm;

    private GameRegistAccountRequest(string uuid,int platform,string device,string bank_platform_user_id,string device_id,long logo_disp_tm){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.uuid = uuid;
        this.platform = platform;
        this.device = device;
        this.bank_platform_user_id = bank_platform_user_id;
        this.device_id = device_id;
        this.logo_disp_tm = logo_disp_tm;
    }

    public static GameRegistAccountRequest Create(string uuid,int platform,string device,string bank_platform_user_id,string device_id,long logo_disp_tm){
        return new GameRegistAccountRequest( uuid, platform, device, bank_platform_user_id, device_id, logo_disp_tm);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "game/RegistAccount.do";
        WWWForm frm = new WWWForm();
        frm.AddField("uuid",uuid);
        frm.AddField("platform",platform.ToString());
        frm.AddField("device",device);
        frm.AddField("bank_platform_user_id",bank_platform_user_id);
        frm.AddField("device_id",device_id);
        // The long goes out as decimal text, so 1500 becomes "1500".
        frm.AddField("logo_disp_tm",logo_disp_tm.ToString());
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"GameRegistAccount",funcs ){
            sessionExist = false,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        // Uses commonURL upgraded to https, like the requests in NetworkCommon.cs.
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:", "https:")  );
    }

    public static ServerWebResponse ResponseFactory() { return new GameRegistAccountResponse(); }

}


/// <summary>
/// Sends a single int id. sessionExist is true and the base URL is used without an https upgrade.
/// </summary>
public class GameBannerLogRequest : ServerWebRequestFunctions{

    public int id;

    private GameBannerLogRequest(int id){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.id = id;
    }

    public static GameBannerLogRequest Create(int id){
        return new GameBannerLogRequest( id);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "game/BannerLog.do";
        WWWForm frm = new WWWForm();
        // For id 7 the form holds one entry, id = "7".
        frm.AddField("id",id.ToString());
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"GameBannerLog",funcs ){
            sessionExist = true,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        // Leaves baseURL as it is, the same as GameLoginStampRequest and GameBattleMenuRequest.
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.baseURL  );
    }

    public static ServerWebResponse ResponseFactory() { return new GameBannerLogResponse(); }

}


/// <summary>
/// Has no fields, like GameLoginStampRequest, and sends an empty form to game/BattleMenu.do.
/// </summary>
public class GameBattleMenuRequest : ServerWebRequestFunctions{


    private GameBattleMenuRequest(){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
    }

    public static GameBattleMenuRequest Create(){
        return new GameBattleMenuRequest();
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "game/BattleMenu.do";
        WWWForm frm = new WWWForm();
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"GameBattleMenu",funcs ){
            sessionExist = true,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        // No https upgrade here; whatever scheme baseURL has is used.
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.baseURL  );
    }

    /// <summary>
    /// Gives the framework a new GameBattleMenuResponse for each call.
    /// </summary>
    public static ServerWebResponse ResponseFactory() { return new GameBattleMenuResponse(); }

}

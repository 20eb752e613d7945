/*
 * Defines three account-transfer requests that share one pattern. Create stores the caller's
 * values in public fields. RequestFactory, reached through the delegate set in the private
 * constructor, upgrades NetworkContext.commonURL to https and passes it to RequestFactory_Common,
 * which appends a path under common/ and packs the fields into a WWWForm. All three set
 * sessionExist to false and target SERVER_TYPE.SIM, and ResponseFactory gives the framework a new
 * matching response object. The form is built from the fields only when RequestFactory runs, so a
 * field changed after Create is the value that gets sent.
 */
using UnityEngine;
using System;

/// <summary>
/// Posts to common/AccountTransfer.do. It is the only class in this file whose form includes store,
/// for six entries in all.
/// </summary>
public class CommonAccountTransferRequest : ServerWebRequestFunctions{

    public string account;
    public string secure_id;
    public string uuid;
    public string password;
    public int platform;
    public int store;

    /// <summary>
    /// Assigns the delegates before the fields. Neither delegate reads the fields until it is
    /// invoked, so the order does not matter for what gets sent.
    /// </summary>
    private CommonAccountTransferRequest(string account,string secure_id,string uuid,string password,int platform,int store){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.account = account;
        this.secure_id = secure_id;
        this.uuid = uuid;
        this.password = password;
        this.platform = platform;
        this.store = store;
    }

    public static CommonAccountTransferRequest Create(string account,string secure_id,string uuid,string password,int platform,int store){
        return new CommonAccountTransferRequest( account, secure_id, uuid, password, platform, store);
    }

    /// <summary>
    /// The base URL comes in as a parameter, which keeps path and form building apart from the
    /// choice of server. RequestFactory passes the https form of the common URL here.
    /// </summary>
    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "common/AccountTransfer.do";
        WWWForm frm = new WWWForm();
        frm.AddField("account",account);
        frm.AddField("secure_id",secure_id);
        frm.AddField("uuid",uuid);
        frm.AddField("password",password);
        // platform and store are ints and go out as decimal text, so platform 1 becomes "1". The
        // string fields are added exactly as given.
        frm.AddField("platform",platform.ToString());
        frm.AddField("store",store.ToString());
        // Besides the URL and form, the request carries the label "CommonAccountTransfer", the two
        // response delegates, the two error handlers and the funcs object that was passed in.
        // sessionExist is false, as for every request in this file.
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"CommonAccountTransfer",funcs ){
            sessionExist = false,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:", "https:")  );
    }

    /// <summary>
    /// Returns a new object on every call, so separate sends never share a response instance.
    /// </summary>
    public static ServerWebResponse ResponseFactory() { return new CommonAccountTransferResponse(); }

}


/// <summary>
/// Carries only the four string fields, so its form has no platform or store entry and nothing
/// needs ToString.
/// </summary>
public class CommonAccountTransferPasswordRegistRequest : ServerWebRequestFunctions{

    public string account;
    public string secure_id;
    public string uuid;
    public string password;

    /// <summary>
    /// Stores the four strings as given. No value is checked or trimmed here or in Create.
    /// </summary>
    private CommonAccountTransferPasswordRegistRequest(string account,string secure_id,string uuid,string password){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.account = account;
        this.secure_id = secure_id;
        this.uuid = uuid;
        this.password = password;
    }

    public static CommonAccountTransferPasswordRegistRequest Create(string account,string secure_id,string uuid,string password){
        return new CommonAccountTransferPasswordRegistRequest( account, secure_id, uuid, password);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        // The base URL is chosen the same way as in the other classes here; only the path and the
        // field set differ.
        string stURL = stBaseURL + "common/AccountTransferPasswordRegist.do";
        WWWForm frm = new WWWForm();
        frm.AddField("account",account);
        frm.AddField("secure_id",secure_id);
        frm.AddField("uuid",uuid);
        frm.AddField("password",password);
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"CommonAccountTransferPasswordRegist",funcs ){
            sessionExist = false,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        // Uses NetworkContext.commonURL, upgraded to https, like the other two classes in this
        // file.
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:", "https:")  );
    }

    public static ServerWebResponse ResponseFactory() { return new CommonAccountTransferPasswordRegistResponse(); }

}


/// <summary>
/// Sends platform but not store, so its form has five entries against six for
/// CommonAccountTransferRequest.
/// </summary>
public class CommonCheckAccountTransferRequest : ServerWebRequestFunctions{

    public string account;
    public string secure_id;
    public string uuid;
    public string password;
    public int platform;

    private CommonCheckAccountTransferRequest(string account,string secure_id,string uuid,string password,int platform){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.account = account;
        this.secure_id = secure_id;
        this.uuid = uuid;
        this.password = password;
        this.platform = platform;
    }

    public static CommonCheckAccountTransferRequest Create(string account,string secure_id,string uuid,string password,int platform){
        return new CommonCheckAccountTransferRequest( account, secure_id, uuid, password, platform);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "common/CheckAccountTransfer.do";
        WWWForm frm = new WWWForm();
        frm.AddField("account",account);
        frm.AddField("secure_id",secure_id);
        frm.AddField("uuid",uuid);
        frm.AddField("password",password);
        frm.AddField("platform",platform.ToString());
        // The label "CommonCheckAccountTransfer" follows the same naming as the class and its
        // path.
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"CommonCheckAccountTransfer",funcs ){
            sessionExist = false,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.commonURL.Replace("http:", "https:")  );
    }

    /// <summary>
    /// Pairs this request with CommonCheckAccountTransferResponse, the response type the framework
    /// builds for it.
    /// </summary>
    public static ServerWebResponse ResponseFactory() { return new CommonCheckAccountTransferResponse(); }

}

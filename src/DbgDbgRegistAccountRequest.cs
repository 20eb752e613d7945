/*
 * Builds one form-post request that sends a debug account name, a device uuid and a platform
 * number to the dbg/DbgRegistAccount.do path on the common server URL. Create stores the values.
 * The framework later calls RequestFactory, through the delegate set in the constructor, to build
 * the form, and calls ResponseFactory to get an empty response object.
 */
using UnityEngine;
using System;

public class DbgDbgRegistAccountRequest : ServerWebRequestFunctions{

    public string dbg_account;
    public string uuid;
    public int platform;

    /// <summary>
    /// The constructor is private, so instances come only from Create. Wiring both delegates here
    /// means each instance is ready to hand to the request framework as soon as it exists.
    /// </summary>
    private DbgDbgRegistAccountRequest(string dbg_account,string uuid,int platform){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.dbg_account = dbg_account;
        this.uuid = uuid;
        this.platform = platform;
    }

    public static DbgDbgRegistAccountRequest Create(string dbg_account,string uuid,int platform){
        return new DbgDbgRegistAccountRequest( dbg_account, uuid, platform);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "dbg/DbgRegistAccount.do";
        WWWForm frm = new WWWForm();
        frm.AddField("dbg_account",dbg_account);
        frm.AddField("uuid",uuid);
        frm.AddField("platform",platform.ToString());
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"DbgDbgRegistAccount",funcs ){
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

    public static ServerWebResponse ResponseFactory() { return new DbgDbgRegistAccountResponse(); }

}

/*
 * Defines three purchase requests on the shared request pattern. Create stores the values, the
 * constructor wires RequestFactory and ResponseFactory into the framework's delegates, and
 * RequestFactory_Common appends a path under iap/ to a base URL and packs the fields into a
 * WWWForm. All three use NetworkContext.baseURL, set sessionExist to true and target
 * SERVER_TYPE.SIM. The two Apple requests upgrade the base URL to https, while the CpBuyCheck
 * request uses it as it is. The form is built from the public fields when RequestFactory runs, so
 * later edits to those fields are what gets sent.
 */
using UnityEngine;
using System;

/// <summary>
/// Carries eight values, including a transaction id and receipt data, to
/// iap/apple/CompleteIapPurchaseApple.do.
/// </summary>
public class IapAppleCompleteIapPurchaseAppleRequest : ServerWebRequestFunctions{

    public int lang;
    public int platform;
    public int store;
    public string bundle_id;
    public string transaction_id;
    public string receipt_data;
    public int presentbox;
    /// <summary>
    /// offer_id is a long, so it holds values wider than int.
    /// </summary>
    public long offer_id;

    /// <summary>
    /// Stores the values only. Nothing is sent until the framework invokes the delegate set on the
    /// next line.
    /// </summary>
    private IapAppleCompleteIapPurchaseAppleRequest(int lang,int platform,int store,string bundle_id,string transaction_id,string receipt_data,int presentbox,long offer_id){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.lang = lang;
        this.platform = platform;
        this.store = store;
        this.bundle_id = bundle_id;
        this.transaction_id = transaction_id;
        this.receipt_data = receipt_data;
        this.presentbox = presentbox;
        this.offer_id = offer_id;
    }

    public static IapAppleCompleteIapPurchaseAppleRequest Create(int lang,int platform,int store,string bundle_id,string transaction_id,string receipt_data,int presentbox,long offer_id){
        return new IapAppleCompleteIapPurchaseAppleRequest( lang, platform, store, bundle_id, transaction_id, receipt_data, presentbox, offer_id);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        string stURL = stBaseURL + "iap/apple/CompleteIapPurchaseApple.do";
        WWWForm frm = new WWWForm();
        frm.AddField("lang",lang.ToString());
        frm.AddField("platform",platform.ToString());
        frm.AddField("store",store.ToString());
        frm.AddField("bundle_id",bundle_id);
        frm.AddField("transaction_id",transaction_id);
        // receipt_data is added as a plain string form field with no further encoding in this
        // class.
        frm.AddField("receipt_data",receipt_data);
        frm.AddField("presentbox",presentbox.ToString());
        // The long goes out as decimal text, so offer_id 0 becomes "0".
        frm.AddField("offer_id",offer_id.ToString());
        // sessionExist is true for this and every other request in this file.
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"IapAppleCompleteIapPurchaseApple",funcs ){
            sessionExist = true,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        // Replace changes an "http:" base to "https:" and leaves an "https:" base untouched, since
        // "https:" does not contain "http:".
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:")  );
    }

    public static ServerWebResponse ResponseFactory() { return new IapAppleCompleteIapPurchaseAppleResponse(); }

}


/// <summary>
/// Shares lang, platform, store, bundle_id and offer_id with the complete request. It sends
/// product_id in place of the transaction id, receipt data and presentbox.
/// </summary>
public class IapAppleStartIapPurchaseAppleRequest : ServerWebRequestFunctions{

    public int lang;
    public int platform;
    public int store;
    public string bundle_id;
    public string product_id;
    public long offer_id;

    private IapAppleStartIapPurchaseAppleRequest(int lang,int platform,int store,string bundle_id,string product_id,long offer_id){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.lang = lang;
        this.platform = platform;
        this.store = store;
        this.bundle_id = bundle_id;
        this.product_id = product_id;
        this.offer_id = offer_id;
    }

    public static IapAppleStartIapPurchaseAppleRequest Create(int lang,int platform,int store,string bundle_id,string product_id,long offer_id){
        return new IapAppleStartIapPurchaseAppleRequest( lang, platform, store, bundle_id, product_id, offer_id);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        // Shares the iap/apple/ prefix with the complete request, so both go to the same https
        // base.
        string stURL = stBaseURL + "iap/apple/StartIapPurchaseApple.do";
        WWWForm frm = new WWWForm();
        frm.AddField("lang",lang.ToString());
        frm.AddField("platform",platform.ToString());
        frm.AddField("store",store.ToString());
        frm.AddField("bundle_id",bundle_id);
        frm.AddField("product_id",product_id);
        // offer_id is sent as decimal text here as well.
        frm.AddField("offer_id",offer_id.ToString());
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"IapAppleStartIapPurchaseApple",funcs ){
            sessionExist = true,
            ServerType = SERVER_TYPE.SIM
        };
    }

    public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler , ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
    {
        // Same https upgrade as IapAppleCompleteIapPurchaseAppleRequest.
        return RequestFactory_Common( rspDelegate,  rspErrDelegate,
              errmsgHandler,  errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:")  );
    }

    public static ServerWebResponse ResponseFactory() { return new IapAppleStartIapPurchaseAppleResponse(); }

}


/// <summary>
/// Sends only platform, store and product_id. Unlike the Apple requests, it has no lang.
/// </summary>
public class IapCpBuyCheckRequest : ServerWebRequestFunctions{

    public int platform;
    public int store;
    public string product_id;

    private IapCpBuyCheckRequest(int platform,int store,string product_id){
        ReqFactoryDelegate = RequestFactory;
        RespFactoryDelegate = ResponseFactory;
        this.platform = platform;
        this.store = store;
        this.product_id = product_id;
    }

    public static IapCpBuyCheckRequest Create(int platform,int store,string product_id){
        return new IapCpBuyCheckRequest( platform, store, product_id);
    }

    public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, 
            ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
            ServerWebRequestFunctions funcs, string stBaseURL ){
        // The path has no apple/ segment, unlike the other two classes here.
        string stURL = stBaseURL + "iap/CpBuyCheck.do";
        WWWForm frm = new WWWForm();
        frm.AddField("platform",platform.ToString());
        frm.AddField("store",store.ToString());
        frm.AddField("product_id",product_id);
        // The label "IapCpBuyCheck" travels with the request alongside its URL and form.
        return new ServerWebRequest( stURL, frm, rspDelegate, rspErrDelegate, 
            errmsgHandler, errmsgHandlerFatal,"IapCpBuyCheck",funcs ){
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

    /// <summary>
    /// Returns a new IapCpBuyCheckResponse for the framework to fill on each call.
    /// </summary>
    public static ServerWebResponse ResponseFactory() { return new IapCpBuyCheckResponse(); }

}

/*
 * Implements the push interface on Android by forwarding every call to static methods of one Java
 * helper class through JNI. Each override maps to a Java method name and passes its arguments
 * through unchanged. The exceptions are the notification options, which are serialised to JSON
 * first, and the local push time, which is converted to epoch milliseconds first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PnoteMiniJSON;

public class PnoteAndroid : Pnote
{
    /// <summary>
    /// Created when a PnoteAndroid is constructed, which Pnote.Instance does on every platform
    /// other than the iPhone player.
    /// </summary>
    private AndroidJavaClass jcPnoteUtil = new AndroidJavaClass("com.dorbetor.pnote.PnoteUtil");
	
    public PnoteAndroid()
    {

    }
	
    #region デバイス登録
	
    public override void RequestDeviceToken()
    {
        jcPnoteUtil.CallStatic("requestDeviceToken");
    }
	
    public override void DeviceRegist(String deviceToken, String appId, String secretKey, String guid, String noahId)
    {
        jcPnoteUtil.CallStatic("registDevice", deviceToken, appId, secretKey, guid, noahId);
    }
	
    public override void DeviceUnregist()
    {
        jcPnoteUtil.CallStatic("unregistDevice");
    }
	
    #endregion
	
    #region メッセージ届信
	
    public override void MessageRegist(String fromGUID, String toGUIDs, String message, String launchOption)
    {
        jcPnoteUtil.CallStatic("sendMessage", fromGUID, toGUIDs, message, launchOption);
    }
    public override void MessageToNoahIds(String fromGUID, String toNoahIds, String message, String launchOption)
    {
        jcPnoteUtil.CallStatic("sendMessageToNoahIds", fromGUID, toNoahIds, message, launchOption);
    }
    public override void MessageCounter(String mid)
    {
        jcPnoteUtil.CallStatic("sendMessageCounter", mid);
    }
	
    #endregion
	
    #region タグ登録
	
    public override void TagRegist(String tags, String guid)
    {
        jcPnoteUtil.CallStatic("registTags", tags, guid);
    }
	
    public override void TagRegist(int tag, int index, String guid)
    {
        jcPnoteUtil.CallStatic("registSingleTag", tag, index, guid);
    }

    #endregion
	
	
    #region 通知
	
    public override void NotificationRegist(String message, SendOS os, Dictionary<String, String> option)
    {
        // The Java side receives the option dictionary as one JSON string and the OS as its enum
        // name, for example "iOSAndAndroid" rather than 3.
        string jsonStr = Json.Serialize(option);
		
        jcPnoteUtil.CallStatic("registNotification", message, os.ToString(), jsonStr);
    }

    #endregion
	
    #region ローカルPUSH通知
	
    public override void RegisterLocalPush(int pushId, String message, DateTime pushTime, String sound = null, int badge = 0)
    {
        // The time goes across as a Java long of UTC milliseconds. Sound may be null, and badge
        // defaults to 0.
        jcPnoteUtil.CallStatic("registerLocalPush", pushId, message, ConvertUnixTime(pushTime), sound, badge);
    }
	
    public override void UnregisterLocalPush(int pushId)
    {
        jcPnoteUtil.CallStatic("unregisterLocalPush", pushId);
    }
	
    #endregion
}

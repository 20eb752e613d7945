/*
 * Implements the push interface on iOS by calling native functions linked into the player binary.
 * Each override calls one native function with the same arguments, with two exceptions.
 * NotificationRegist first serialises its option dictionary to JSON and sends the SendOS member
 * name, and RegisterLocalPush converts the DateTime to UTC epoch milliseconds before the call.
 * RequestDeviceToken only starts registration, since the native call returns nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PnoteMiniJSON;
using System.Runtime.InteropServices;

public class PnoteiOS : Pnote
{
    /// <summary>
    /// The "__Internal" library name makes the runtime resolve these entry points in the statically
    /// linked executable, as iOS builds require. Each name must therefore match an exported native
    /// symbol exactly.
    /// </summary>
    [DllImport ("__Internal")]
    private static extern void PnoteRegisterForRemoteNotifications();

	
    [DllImport ("__Internal")]
    private static extern void PnoteDeviceRegist(String deviceToken, String appId, String secretKey, String guid, String noahId);
    [DllImport ("__Internal")]
    private static extern void PnoteDeviceUnregist();
	
    [DllImport ("__Internal")]
    private static extern void PnoteMessageRegist(String fromGUID, String toGUIDs, String message, String launchOption);
    [DllImport ("__Internal")]
    private static extern void PnoteMessageToNoahIds(String fromGUID, String toNoahIds, String message, String launchOption);
    [DllImport ("__Internal")]
    private static extern void PnoteMessageCounter(String mid);
	
    [DllImport ("__Internal")]
    private static extern void PnoteTagRegist(String tags, String guid);
    [DllImport ("__Internal")]
    private static extern void PnoteSingleTagRegist(int tag, int index, String guid);
    [DllImport ("__Internal")]
    private static extern void PnoteMultiTagRegist(String tags, int[] tagArray, int tagSize, String guid);
    [DllImport ("__Internal")]
    private static extern String PnoteGetTags(int[] tagArray, int tagSize);
	
    [DllImport ("__Internal")]
    private static extern void PnoteNotificationRegist(String message, String os, String option);
	
    [DllImport ("__Internal")]
    private static extern void PnoteRegisterLocalPush(int pushId, String message, long unixTime, String sound, int badge);
    [DllImport ("__Internal")]
    private static extern void PnoteUnregisterLocalPush(int pushId);
	
    public PnoteiOS()
    {

    }
	
    #region デバイス登録
	
    public override void RequestDeviceToken()
    {
        PnoteRegisterForRemoteNotifications();
    }
	
    public override void DeviceRegist(String deviceToken, String appId, String secretKey, String guid, String noahId)
    {
        PnoteDeviceRegist(deviceToken, appId, secretKey, guid, noahId);
    }
	
    public override void DeviceUnregist()
    {
        PnoteDeviceUnregist();
    }
	
    #endregion
	
    #region メッセージ届信
	
    public override void MessageRegist(String fromGUID, String toGUIDs, String message, String launchOption)
    {
        PnoteMessageRegist(fromGUID, toGUIDs, message, launchOption);
    }
    public override void MessageToNoahIds(String fromGUID, String toNoahIds, String message, String launchOption)
    {
        PnoteMessageToNoahIds(fromGUID, toNoahIds, message, launchOption);
    }
    public override void MessageCounter(String mid)
    {
        PnoteMessageCounter(mid);
    }
	
    #endregion
	
    #region タグ登録
	
    public override void TagRegist(String tags, String guid)
    {
        PnoteTagRegist(tags, guid);
    }
	
    public override void TagRegist(int tag, int index, String guid)
    {
        PnoteSingleTagRegist(tag, index, guid);
    }
	

	
    #endregion
	
    #region 通知
	
    public override void NotificationRegist(String message, SendOS os, Dictionary<String, String> option)
    {
        // The dictionary is flattened to a single JSON string so it can cross as a plain string
        // argument. The OS goes as its name, such as "iOSKindle", not its number.
        string jsonStr = Json.Serialize(option);
		
        PnoteNotificationRegist(message, os.ToString(), jsonStr);
    }

    #endregion
	
    #region ローカルPUSH通知
	
    public override void RegisterLocalPush(int pushId, String message, DateTime pushTime, String sound = null, int badge = 0)
    {
        // A local DateTime of 09:00 on a machine at UTC+9 becomes midnight UTC, then milliseconds
        // since the epoch.
        long time = ConvertUnixTime(pushTime);
        PnoteRegisterLocalPush(pushId, message, time, sound, badge);
    }
	
    public override void UnregisterLocalPush(int pushId)
    {
        PnoteUnregisterLocalPush(pushId);
    }
	
    #endregion
}

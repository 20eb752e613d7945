/*
 * Defines the platform-neutral interface for push notification calls: device registration,
 * messages, tags, remote notifications and scheduled local pushes. Callers go through the static
 * Instance, and each call lands in the platform subclass's override. ConvertUnixTime is the shared
 * helper that subclasses use to turn a DateTime into epoch milliseconds.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class Pnote
{
    /// <summary>
    /// The subclasses shown do not send these values as numbers: NotificationRegist passes the
    /// member name from ToString.
    /// </summary>
    public enum SendOS : int
    {
        iOS = 1,
        Android = 2,
        iOSAndAndroid = 3,
        iOSKindle = 4,
        iOSAndAndroidAndKindle = 5,
    }

    /// <summary>
    /// Instance is a PnoteiOS on iOS and a PnoteAndroid elsewhere. The base methods are empty
    /// no-ops, so only the overrides do any work.
    /// </summary>
    public static readonly Pnote Instance = Application.platform == RuntimePlatform.IPhonePlayer ? (Pnote)new PnoteiOS() : new PnoteAndroid();

    private static Pnote PnoteInstance
    {
        get;
        set;
    }
	
    protected Pnote()
    { }
	
    public virtual void RequestDeviceToken()
    {

    }
	
    public virtual void DeviceRegist(String deviceToken, String appId, String secretKey, String guid, String noahId)
    {
		
    }
	
    public virtual void DeviceUnregist()
    {
		
    }
	
    public virtual void MessageRegist(String fromGUID, String toGUIDs, String message, String launchOption)
    {
		
    }
    public virtual void MessageToNoahIds(String fromGUID, String toNoahIds, String message, String launchOption)
    {
		
    }
    public virtual void MessageCounter(String mid)
    {
		
    }
	
    public virtual void TagRegist(String tags, String guid)
    {
        
    }
    public virtual void TagRegist(int tag, int index, String guid)
    {
		
    }
		
    public virtual void NotificationRegist(String message, SendOS os, Dictionary<String, String> option)
    {

    }
	
    public virtual void RegisterLocalPush(int pushId, String message, DateTime pushTime, String sound = null, int badge = 0)
    {

    }
	
    public virtual void UnregisterLocalPush(int pushId)
    {
        
    }
	
    /// <summary>
    /// Converts to UTC first, so a local or unspecified time is shifted by the machine's offset. A
    /// UTC value of 1970-01-01 00:00:10 gives 10000, and fractional milliseconds are truncated by
    /// the cast to long.
    /// </summary>
    protected static long ConvertUnixTime(DateTime pushTime)
    {
        DateTime UnixTimeStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        TimeSpan elapsedTime = ((DateTime)pushTime).ToUniversalTime().Subtract(UnixTimeStart);
        return (long)(elapsedTime.TotalMilliseconds);
    }
	
	
}

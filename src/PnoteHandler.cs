/*
 * Relays string callbacks to listeners held in static delegates. Each public On method forwards
 * its string argument to the matching delegate and does nothing when none is assigned. Because the
 * delegates are static, every handler instance feeds the same subscribers, and a multicast
 * delegate calls each subscriber in turn.
 */
using UnityEngine;

public class PnoteHandler : MonoBehaviour
{
    public delegate void DeviceTokenReceived(string deviceToken);
    /// <summary>
    /// Static, so plain assignment replaces any earlier subscriber unless callers combine with +=.
    /// </summary>
    public static DeviceTokenReceived deviceTokenReceivedDelegate;

    public delegate void DeviceTokenReceiveError(string response);
    public static DeviceTokenReceiveError deviceTokenReceiveErrorDelegate;

    public delegate void DeviceTokenRegistered(string response);
    public static DeviceTokenRegistered deviceTokenRegisteredDelegate;

    public delegate void RemoteNotificationReceived(string userInfoJson);
    public static RemoteNotificationReceived remoteNotificationReceivedDelegate;

    public delegate void PnoteDebugMessage(string response);
    public static PnoteDebugMessage pnoteDebugMessageDelegate;

    public PnoteHandler()
    {

    }

    void Start()
    {
    }

    public void OnDeviceTokenReceived(string deviceToken)
    {
        if (deviceTokenReceivedDelegate != null)
        {
            deviceTokenReceivedDelegate(deviceToken);
        }
    }

    public void OnDeviceTokenReceiveError(string response)
    {
        if (deviceTokenReceiveErrorDelegate != null)
        {
            deviceTokenReceiveErrorDelegate(response);
        }
    }

    public void OnDeviceTokenRegistered(string response)
    {
        if (deviceTokenRegisteredDelegate != null)
        {
            deviceTokenRegisteredDelegate(response);
        }
    }

    /// <summary>
    /// The string is passed on unparsed.
    /// </summary>
    public void OnRemoteNotificationReceived(string userInfoJson)
    {
        if (remoteNotificationReceivedDelegate != null)
        {
            remoteNotificationReceivedDelegate(userInfoJson);
        }
    }

    public void OnPnoteDebugMessage(string response)
    {
        if (pnoteDebugMessageDelegate != null)
        {
            pnoteDebugMessageDelegate(response);
        }
    }
}

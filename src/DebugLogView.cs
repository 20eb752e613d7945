/// <summary>
/// デバッグ用ＩＰ表示変数
/// </summary>
public class DebugLogView : SingletonBase<DebugLogView>
{
    /// <summary>
    /// ＩＰを取得
    /// </summary>
    public static string GetSelfIPAddress()
    {
        // Looks up the local host name and resolves it through DNS.
        string      hostName            = System.Net.Dns.GetHostName();
        
        System.Net.IPAddress[] adrList  = System.Net.Dns.GetHostAddresses(hostName);
        
        return((adrList != null && 0<adrList.Length)? adrList[0].ToString(): "0.0.0.0");
    } 

    /// <summary>
    /// デバッグ表示しているかを返す
    /// </summary>
    /// <returns>表示していればtrue</returns>
    public static bool IsShow()
    {
        // Always reports false, so any caller sees the debug display as hidden.
        return false;
    }
}

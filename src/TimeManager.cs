/*
 * Keeps a server clock in whole seconds. Setting ServerTime records the value together with the
 * local DateTime.Now, and CurrentTime adds the local seconds that have passed since that moment.
 * ShouldUpdateServerTime starts true, becomes false on each set, and InDoubtClientTime sets it
 * back to true to request a refetch. Before the first set, the reference date is DateTime's
 * default, so CurrentTime counts the seconds elapsed since year 1.
 */
using UnityEngine;

public class TimeManager
{
    static TimeManager()
    {
        IsInitialize = false;
        m_ShouldUpdateServerTime = true;
    }

    public static bool IsInitialize { get; private set; }

    /// <summary>
    /// サーバー時間
    /// </summary>
    public static long ServerTime 
    {
        get { return m_ServerTime; }
        set 
        {
            IsInitialize = true;
            m_ServerTime = value;
            m_ServerTimeSetDate = System.DateTime.Now;
            m_ShouldUpdateServerTime = false;
        }
    }

    /// <summary>
    /// サーバー取得時のクライアント時間
    /// </summary>
    public static System.DateTime ServerTimeSetDate
    {
        get { return m_ServerTimeSetDate; }
    }

    /// <summary>
    /// 現在時間
    /// </summary>
    public static long CurrentTime 
    { 
        get
        { 
            System.TimeSpan time = System.DateTime.Now - m_ServerTimeSetDate;
            // The cast truncates. For example, with ServerTime set to 1000 and 90.7 local seconds
            // elapsed, the result is 1090. Changes to the device clock shift the result.
            return TimeManager.ServerTime + (long)time.TotalSeconds; 
        }
    }

    /// <summary>
    /// サーバー時間を更新すべきかを返す
    /// </summary>
    public static bool ShouldUpdateServerTime
    {
        get { return m_ShouldUpdateServerTime; }
    }

    /// <summary>
    /// サーバー時間に疑いを立てて再度サーバーからの取得を試みるかどうかを設定する
    /// </summary>
    public static void InDoubtClientTime()
    {
        // Only the flag changes; ServerTime and the reference date keep their values until the
        // next set.
        m_ShouldUpdateServerTime = true;
    }

    //-- field --
    private static long m_ServerTime;
    private static System.DateTime m_ServerTimeSetDate;
    private static bool m_ShouldUpdateServerTime;
}

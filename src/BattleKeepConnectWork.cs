/*
 * Keeps the connection alive during a battle by requesting the server time once 900 seconds (15
 * minutes) of TimeManager.CurrentTime have passed since the last reset. Start records the start
 * time and installs CountTime in a Procedure, which runs it at once and then on every Update. When
 * the connector accepts a request, the procedure is cleared so no second request goes out.
 * OnFinishedRequest then restarts the count, whether the request succeeded or not.
 */
using UnityEngine;

public class BattleKeepConnectWork : MonoBehaviour
{
    private const long RIMIT_SECOND = 15 * 60;  // 15分後リクエスト

    private long m_startTime = 0;
    private BattleKeepConnector m_connector = new BattleKeepConnector();
    private Procedure m_proc = new Procedure();

    private void Start()
    {
        this.m_startTime = TimeManager.CurrentTime;
        this.m_proc.FuncExec = CountTime;
    }

    void Update()
    {
        this.m_proc.Execute();
    }

    /// <summary>
    /// タイマーを進める
    /// </summary>
    private void CountTime()
    {
        // Example: with a start time of 1000, nothing happens until CurrentTime reaches 1900.
        if (TimeManager.CurrentTime < this.m_startTime + BattleKeepConnectWork.RIMIT_SECOND)
        {
            return;
        }

        // If the connector refuses the request, CountTime stays installed and tries again on the
        // next frame.
        if (!this.m_connector.RequestGameGetServerTm(OnFinishedRequest))
        {
            return;
        }
        this.m_proc.Func = null;
    }

    /// <summary>
    /// リクエスト終了
    /// </summary>
    /// <param name="isSuccess_"></param>
    private void OnFinishedRequest(bool isSuccess_)
    {
        Debug.Log("Keep Connect Request: " + TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(TimeManager.CurrentTime), TimeUtil.DATE_TYPE.DATETIME_S));
        // Resetting the start before reinstalling CountTime makes the immediate run from FuncExec
        // return early, because zero seconds have passed.
        this.m_startTime = TimeManager.CurrentTime;
        this.m_proc.FuncExec = CountTime;
    }
}

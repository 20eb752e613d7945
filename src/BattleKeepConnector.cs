/**
 * @file   BattleKeepConnecter.cs
 * @brief  バトルのデータ取得時に15分経っていたらサーバーに接続しに行く処理 
 */
using UnityEngine;

/// <summary>
/// バトルの接続キープ用接続者
/// </summary>
public class BattleKeepConnector : ConnectBase
{
    /// <summary>
    /// サーバー時刻取得通信終了時に呼ばれます。
    /// </summary>
    private void OnFinishedRequestGameGetServerTm(bool isSuccess_, ServerWebResponse response_)
    {
        if( isSuccess_ )
        {
            // The as-cast yields null for any other response type, and in that case the previously
            // stored response is kept.
            GameGetServerTmResponse response = response_ as GameGetServerTmResponse;
            if (null != response)
            {
                this.m_responseGameGetServerTm = response;
            }
        }

		// The caller's callback runs on both success and failure and is then cleared, so each
		// accepted request reports exactly once.
		if (null != m_onFinishedRequestGameGetServerTm) {
			m_onFinishedRequestGameGetServerTm (isSuccess_);
			m_onFinishedRequestGameGetServerTm = null;
		}
    }

    /// <summary>
    /// サーバー時刻を取得する
    /// </summary>
    public bool RequestGameGetServerTm(System.Action<bool> onFinished_)
    {
        bool result = base.Request( GameGetServerTmRequest.Create(), OnFinishedRequestGameGetServerTm, true );
        if (result)
        {
            // The callback is stored only when base.Request accepts the request; on refusal false
            // is returned and the earlier callback is left in place.
            m_onFinishedRequestGameGetServerTm = onFinished_;
        }
        return result;
    }

    /// <summary>
    /// Set by RequestGameGetServerTm and consumed once by OnFinishedRequestGameGetServerTm.
    /// </summary>
    private System.Action<bool> m_onFinishedRequestGameGetServerTm = null;
    /// <summary>
    /// Most recent successful server-time response.
    /// </summary>
    private GameGetServerTmResponse m_responseGameGetServerTm = null;
}

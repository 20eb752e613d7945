/*
 * Wraps trader server requests so callers get a bool callback and can read the last successful
 * response from public fields. The ship list, parts list, ship exchange and parts exchange calls
 * each pair a Request method with a private callback. The Request method stores the caller's
 * delegate only when Request reports the call started. The callback caches the cast response on
 * success, then invokes and clears that delegate. The three arena-parts methods instead capture
 * the delegate in a lambda, so nothing is stored between calls, and because responses stay until
 * overwritten, a failed call leaves the previous result readable.
 */
using System;
using UnityEngine;

// *************************************************************************************

/**
 * 通信クラス
 */
public class TraderConnector : ConnectBase
{
    /// <summary>
    /// Pending completion delegate for the ship list request; one caller is held at a time, so a
    /// second request started before the callback arrives replaces the stored delegate.
    /// </summary>
    private System.Action<bool> m_dlgGameTraderForShip = null;
    /// <summary>
    /// Last ship list response that arrived with success and the expected type; stays null until
    /// then and is not cleared by later failures.
    /// </summary>
    public GameTraderForShipResponse m_resGameTraderForShip = null;

    private System.Action<bool> m_dlgGameTraderForParts = null;
    public GameTraderForPartsResponse m_resGameTraderForParts = null;

    private System.Action<bool> m_dlgGameTraderExecForShip = null;
    public GameTraderExecForShipResponse m_resGameTraderExecForShip = null;

    private System.Action<bool> m_dlgGameTraderExecForParts = null;
    public GameTraderExecForPartsResponse m_resGameTraderExecForParts = null;

    /// <summary>
    /// Arena parts refresh time, computed as current time plus the server's r_time in
    /// RequestGameTraderArenaPartsList.
    /// </summary>
    public long r_date_ArenaParts;
    public GameTraderForArenaPartsResponse m_responseArenaPartsList = null;
    public GameTraderExecForArenaPartsResponse m_responseArenaPartsExec = null;
    public GameInventoryArenaPartsListResponse m_responseInventoryArenaPartsList = null;

	// *************************************************************************************
	public TraderConnector() {
	}

	//____________________________________________________________ 戦艦交易所を取得
	public bool RequestGameTraderForShip(System.Action<bool> dlgt)
	{
		// When Request returns false the delegate is not stored, so the caller must handle the
		// false result itself.
		bool is_started = Request(GameTraderForShipRequest.Create(), this.CallbackGameTraderForShip);

		if(is_started) {
			// 通信開始成功
			m_dlgGameTraderForShip = dlgt;
		}
		return is_started;
	}

    //____________________________________________________________ コールバック
	private void CallbackGameTraderForShip(bool success, ServerWebResponse response)
	{
		// On failure the cached response is left as it was; the delegate below still runs, with
		// false.
		if(success) {
			// 通信成功
			GameTraderForShipResponse response_cast = response as GameTraderForShipResponse;	// ここでキャストできないことは通信／データ設定エラー

            // A response of another type leaves the cached field unchanged while the delegate
            // still receives success as true.
            if (response_cast != null) {
                m_resGameTraderForShip = response_cast;
            }
		}

		// Cleared after one call so each started request notifies its caller only once.
		if(m_dlgGameTraderForShip != null) {
			m_dlgGameTraderForShip(success);
			m_dlgGameTraderForShip = null;
		}
	}

    //____________________________________________________________ 資材交易所を取得
    public bool RequestGameTraderForParts(System.Action<bool> dlgt)
    {
        // Same start-then-store pattern as the ship list request, against the parts list and its
        // own delegate field.
        bool is_started = Request(GameTraderForPartsRequest.Create(), this.CallbackGameTraderForParts);

        if (is_started) {
            // 通信開始成功
            m_dlgGameTraderForParts = dlgt;
        }
        return is_started;
    }

    //____________________________________________________________ コールバック
    private void CallbackGameTraderForParts(bool success, ServerWebResponse response)
    {
        if (success) {
            // 通信成功
            GameTraderForPartsResponse response_cast = response as GameTraderForPartsResponse;	// ここでキャストできないことは通信／データ設定エラー

            if (response_cast != null) {
                m_resGameTraderForParts = response_cast;
            }
        }

        if (m_dlgGameTraderForParts != null) {
            m_dlgGameTraderForParts(success);
            m_dlgGameTraderForParts = null;
        }
    }

    //____________________________________________________________ 戦艦交換
    public bool RequestGameTraderExecForShip(int bid, System.Action<bool> dlgt)
    {
        // bid identifies the ship to exchange; on success the result lands in
        // m_resGameTraderExecForShip.
        bool is_started = Request(GameTraderExecForShipRequest.Create(bid), this.CallbackGameTraderExecForShip);

        if (is_started) {
            // 通信開始成功
            m_dlgGameTraderExecForShip = dlgt;
        }
        return is_started;
    }

    //____________________________________________________________ コールバック
    private void CallbackGameTraderExecForShip(bool success, ServerWebResponse response)
    {
        if (success) {
            // 通信成功
            GameTraderExecForShipResponse response_cast = response as GameTraderExecForShipResponse;	// ここでキャストできないことは通信／データ設定エラー

            if (response_cast != null) {
                m_resGameTraderExecForShip = response_cast;
            }
        }

        if (m_dlgGameTraderExecForShip != null) {
            m_dlgGameTraderExecForShip(success);
            m_dlgGameTraderExecForShip = null;
        }
    }

    //____________________________________________________________ 資材交換
    public bool RequestGameTraderExecForParts(int bid, System.Action<bool> dlgt)
    {
        bool is_started = Request(GameTraderExecForPartsRequest.Create(bid), this.CallbackGameTraderExecForParts);

        if (is_started) {
            // 通信開始成功
            m_dlgGameTraderExecForParts = dlgt;
        }
        return is_started;
    }

    //____________________________________________________________ コールバック
    private void CallbackGameTraderExecForParts(bool success, ServerWebResponse response)
    {
        if (success) {
            // 通信成功
            GameTraderExecForPartsResponse response_cast = response as GameTraderExecForPartsResponse;	// ここでキャストできないことは通信／データ設定エラー

            if (response_cast != null) {
                m_resGameTraderExecForParts = response_cast;
            }
        }

        if (m_dlgGameTraderExecForParts != null) {
            m_dlgGameTraderExecForParts(success);
            m_dlgGameTraderExecForParts = null;
        }
    }


    /// <summary>
    /// useCp is sent as 1 or 0. On success the list is cached and r_date_ArenaParts is derived from
    /// its r_time, e.g. current time 1000 plus r_time 3600 gives 4600; dlgt may be null and is
    /// called either way.
    /// </summary>
    public bool RequestGameTraderArenaPartsList(bool useCp, Action<bool> dlgt)
    {
        return Request(GameTraderForArenaPartsRequest.Create(useCp ? 1 : 0), (bool success, ServerWebResponse response) => {
            if (success) {
                m_responseArenaPartsList = response as GameTraderForArenaPartsResponse;
                this.r_date_ArenaParts = TimeManager.CurrentTime + this.m_responseArenaPartsList.r_time;
            }

            if (dlgt != null) {
                dlgt(success);
            }
        });
    }

    /// <summary>
    /// no selects the arena parts entry to exchange; the response is cached in
    /// m_responseArenaPartsExec only on success.
    /// </summary>
    public bool RequestGameExecTraderArenaParts(int no, Action<bool> dlgt)
    {
        return Request(GameTraderExecForArenaPartsRequest.Create(no), (bool success, ServerWebResponse response) => {
            if (success) {
                m_responseArenaPartsExec = response as GameTraderExecForArenaPartsResponse;
            }

            if (dlgt != null) {
                dlgt(success);
            }
        });
    }

    public bool RequestGameTraderInventoryArenaPartsList(Action<bool> dlgt)
    {
        return Request(GameInventoryArenaPartsListRequest.Create(), (bool success, ServerWebResponse response) => {
            if (success) {
                this.m_responseInventoryArenaPartsList = response as GameInventoryArenaPartsListResponse;

                // When the inventory response carries c_list, it is pushed into static setters on
                // VPartsChangeConfirmWindow and VPartsReinforceView, so those views get these
                // values without holding this connector.
                if (this.m_responseInventoryArenaPartsList.c_list != null) {
                    VPartsChangeConfirmWindow.SetCampaignGold(this.m_responseInventoryArenaPartsList.c_list);
                    VPartsReinforceView.SetCampaignGold(this.m_responseInventoryArenaPartsList.c_list);
                    VPartsReinforceView.SetCampaignSuccessGold(this.m_responseInventoryArenaPartsList.c_list);
                    VPartsReinforceView.SetCampaignSuccessCP(this.m_responseInventoryArenaPartsList.c_list);
                }
            }

            if (dlgt != null) {
                dlgt(success);
            }
        });
    }
}

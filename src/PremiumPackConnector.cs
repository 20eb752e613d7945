/*
 * Sends the free premium pack request for one offer id through ConnectBase.
 */
using System;

/// <summary>
/// プレミアムパック通信.
/// </summary>
internal class PremiumPackConnector : ConnectBase
{
    
    /// <summary>
	/// 通信リクエスト クロス無料パック購入.
	/// </summary>
	public bool RequestFreePack (long offerId, Action<bool> dlgt, ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null)
    {
        // The response object is discarded; dlgt receives only the success flag.
        return Request (GamePremiumFreeRequest.Create(offerId), (state,res)=>{dlgt (state);}, false, errmsgHandler);
    }
}

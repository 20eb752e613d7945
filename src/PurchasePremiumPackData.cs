/*
 * Holds premium pack data fetched from the server. RequestPremiumPackList sends the request
 * through this object's own connector. On success with a response of the expected type, it copies
 * the pack name, offers, end time, mission flag, bonus count, boost rates and bonus list into
 * read-only members. When the request fails, the earlier values stay. A pending request is aborted
 * by AbortRequest or when the component is destroyed.
 */
using System;
using UnityEngine;

/// <summary>
/// プレミアムパックのデータ.
/// </summary>
public class PurchasePremiumPackData : MonoBehaviour {

	/// <summary>
	/// 購入リスト.
	/// </summary>
	private SSvCpProductDataOffer[] billingList = null;
	/// <summary>
	/// 購入リスト.
	/// </summary>
	public SSvCpProductDataOffer[] BillingList { get { return billingList; } }
	/// <summary>
	/// ボーナスの種類ごと.
	/// </summary>
	private SSvPremiumBonus[] premiumBonusList = null;
	/// <summary>
	/// ボーナスの種類ごと.
	/// </summary>
	public SSvPremiumBonus[] PremiumBonusList { get { return premiumBonusList; } }
	/// <summary>
	/// プレミアムパック名.
	/// </summary>
	public string PremiumPackName { get; private set; }
	/// <summary>
	/// プレミアムパックの終了時間.
	/// </summary>
	public long PremiumPackEnd { get; private set; }
	/// <summary>
	/// ミッション報酬済みフラグ.
	/// </summary>
	public bool GotMissionReward { get; private set; } 
	/// <summary>
	/// ボーナス数.
	/// </summary>
	public int BonusCount { get; private set; }
	/// <summary>
	/// じじぃ修行効果倍率.
	/// </summary>
	public float BoostMindExp { get; private set; }
	/// <summary>
	/// 特技レベルアップ効果倍率.
	/// </summary>
	public float BoostSkillLvup { get; private set; }

	/// <summary>
	/// Each instance has its own connector, so Abort only stops this object's request.
	/// </summary>
	private ConnectBase connector = new ConnectBase();

	/// <summary>
	/// リクエストを破棄する.
	/// </summary>
	public void AbortRequest()
	{
		connector.Abort();
	}
	
	//--------------------------------------------------------------------------
	/// <summary>
	/// プレミアムパックリストをリクエストする.
	/// </summary>
	//--------------------------------------------------------------------------
	public void RequestPremiumPackList( Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler )
	{
		connector.Request(
			GameOfferPremiumListRequest.Create(),
			 (bool success, ServerWebResponse response) =>
			 {
				if (success) {
					GameOfferPremiumListResponse res = response as GameOfferPremiumListResponse;
					// A response of another type leaves every field unchanged, but dlgt is still
					// called with the success flag.
					if (res != null) {
						PremiumPackName = res.pack_type;
						billingList = res.offer;
						PremiumPackEnd = res.p_time;
						// Only a value of 1 counts as received; any other value is false.
						GotMissionReward = res.mission_fg == 1;
						BonusCount = res.bonus_cnt;
						BoostMindExp = res.mind_rate;
						BoostSkillLvup = res.skill_rate;

						// Bonus times are made absolute by adding the current time, for example
						// 3600 at current time 1000000 becomes 1003600, so they can be compared
						// with TimeManager.CurrentTime. The response's items are changed in place.
						long current_time = TimeManager.CurrentTime;
						Array.ForEach( res.bonus, ( SSvPremiumBonus item ) => { item.time += current_time; } );
						premiumBonusList = res.bonus;
					}
				}

				// Called after the fields are updated, on failure as well as success.
				if( dlgt != null ) {
					dlgt( success, response );
				}
			},
			true,
			errorHandler
		);
	}

	/// <summary>
	/// 破棄時に通信を中断する.
	/// </summary>
	private void OnDestroy()
	{
		// Aborting on destroy keeps the callback from writing into a destroyed component.
		connector.Abort();
	}
}

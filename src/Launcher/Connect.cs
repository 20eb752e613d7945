/*
 * Caches two server responses and turns menu and item-term data into client values. Connect's
 * request methods answer from the cached response when enable_cache allows. Otherwise they send a
 * request and keep the caller's callback until the matching OnFinished handler stores a successful
 * response and calls it once. DataModel reads a main-menu response, turns relative times into
 * absolute ones by adding TimeManager.CurrentTime, and filters offers and banners by time when
 * asked. LimitItemData turns item term lists, or the result of its own request, into LimitItem
 * records holding remaining seconds and a deadline in milliseconds.
 */
using Ionic.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Launcher
{
	public class Connect : ConnectBase
	{
		//-----------------------------------------
		//	レスポンス中間値定義
		//-----------------------------------------
		#region 中間値からのクライアント値生成

		GameCommonMainMenuInfoResponse m_responseGameCommonMainMenuInfo = null;
		public GameCommonMainMenuInfoResponse ResponseGameCommonMainMenuInfo { get { return m_responseGameCommonMainMenuInfo; } }
		private Action<bool> m_onFinishedRequestGameCommonMainMenuInfo;
		/// <summary>
		/// With caching on and a response already held, the callback gets true at once and no
		/// request goes out. The callback is kept only when Request accepts the call, so a refused
		/// request returns false and the callback is never called.
		/// </summary>
		public bool RequestGameCommonMainMenuInfo(Action<bool> onFinished_)
		{
			if (enable_cache)
			{
				if (ResponseGameCommonMainMenuInfo != null)
				{
					if (onFinished_ != null) onFinished_(true);
					return true;
				}
			}
			bool bRet = Request(
				GameCommonMainMenuInfoRequest.Create(),
				OnFinishedRequestGameCommonMainMenuInfo,
				true
			);
			if (bRet)
			{
				m_onFinishedRequestGameCommonMainMenuInfo = onFinished_;
			}
			return bRet;
		}

		GameGetServerTmResponse m_responseGameGetServerTm = null;
		public GameGetServerTmResponse ResponseGameGetServerTm { get { return m_responseGameGetServerTm; } }
		private Action<bool> m_onFinishedRequestGameGetServerTm;
		public bool RequestGameGetServerTm(Action<bool> onFinished_)
		{
			if (enable_cache)
			{
				// Besides the cache switch, the held time is reused only while TimeManager does
				// not ask for a server time update.
				if (ResponseGameGetServerTm != null && TimeManager.ShouldUpdateServerTime == false)
				{
					if (onFinished_ != null) onFinished_(true);
					return true;
				}
			}
			bool bRet = Request(
				GameGetServerTmRequest.Create(),
				OnFinishedRequestGameGetServerTm,
				true
			);
			if (bRet)
			{
				m_onFinishedRequestGameGetServerTm = onFinished_;
			}
			return bRet;
		}

		/// <summary>
		/// In both handlers, a failed or mistyped response keeps the previously cached one. The
		/// stored callback gets the success flag and is then cleared, so it runs once per request.
		/// </summary>
		private void OnFinishedRequestGameCommonMainMenuInfo(bool isSuccess_, ServerWebResponse response_)
		{
			if (isSuccess_)
			{
				GameCommonMainMenuInfoResponse responseTmp_ = response_ as GameCommonMainMenuInfoResponse;
				if (responseTmp_ != null)
				{
					m_responseGameCommonMainMenuInfo = responseTmp_;
				}
			}
			if (m_onFinishedRequestGameCommonMainMenuInfo != null)
			{
				m_onFinishedRequestGameCommonMainMenuInfo(isSuccess_);
				m_onFinishedRequestGameCommonMainMenuInfo = null;
			}
		}

		private void OnFinishedRequestGameGetServerTm(bool isSuccess_, ServerWebResponse response_)
		{
			if (isSuccess_)
			{
				GameGetServerTmResponse responseTmp_ = response_ as GameGetServerTmResponse;
				if (responseTmp_ != null)
				{
					m_responseGameGetServerTm = responseTmp_;
				}
			}
			if (m_onFinishedRequestGameGetServerTm != null)
			{
				m_onFinishedRequestGameGetServerTm(isSuccess_);
				m_onFinishedRequestGameGetServerTm = null;
			}
		}

		/// <summary>
		/// Static, so turning it off makes every Connect instance request again.
		/// </summary>
		public static bool enable_cache = true;

		#endregion
	}

	//-----------------------------------------
	// モデル（データ保持クラス）
	//-----------------------------------------
	#region モデル

	public class DataModel
	{
        private List<SSvBannerBaseData> bannerList;
        private SSvCpProductDataOffer[] offer;			// 特殊店舗用オファー
		private LimitItemData.LimitItem[] listItemTerm; // アイテムの期間限定情報

		/// <summary>
		/// Copies counts and flags from the response. TraderListNum is ts_cnt + tp_cnt - ts_max,
		/// for example 3 + 2 - 4 = 1, and it can go negative.
		/// </summary>
		public DataModel(GameCommonMainMenuInfoResponse response)
		{
			//	通知数繋がり系
			FriendNotificationNum		= response.f_cnt;
			EmblemNotificationNum		= response.e_new_cnt;

			//	ショップ系
			ShopcCampaign				= response.cs_cnt > 0;

			//	ユニット関連
			UnitNew						= response.tac_fg == 1;

			//	マトリクストレーダー関連
			TraderListNum				= response.ts_cnt + response.tp_cnt - response.ts_max;

			//	プレゼント関連
			PresentNum					= response.present;

			//	特殊店舗系
			offer = response.offer;

            // p_time is added to CurrentTime to give an absolute end, for example 3600 at
            // 1,000,000 gives 1,003,600.
            long premPackEnd = response.p_time + TimeManager.CurrentTime;
            PremiumPackEnd	= premPackEnd;
			PremiumPackState= response.p_icon;

            long now = TimeManager.CurrentTime;
            if(offer != null)
            {
                for (int i = 0; i < offer.Length; ++i)
                {
                    // Only positive offer times are made absolute. A time of 0 stays 0, and
                    // IsValidOffer rejects it whenever CurrentTime is positive.
                    if (offer[i].time > 0)
                    {
                        offer[i].time += now;
                    }
                }
            }

            //	アイテムの期間限定情報
            listItemTerm = null;

            // When that SystemContext flag is set, banners with action_type 26 are removed from
            // the stored list itself.
            this.bannerList = DataContext.GetBannerData(0);
			
			if (SystemContext.TWITTER_SEALED)
			{
				this.bannerList.RemoveAll((SSvBannerBaseData t) => { return t.action_type == 26; });
			}
			
			// マトリクストレーダー関連
			if (response.rc_fg > 0)
			{
				// A positive rc_fg sets both trader badges; otherwise they keep their default
				// false.
				this.isNewTraderBadge = true;
				this.isNewTraderOtherBadge = true;
			}
		}

		public LimitItemData.LimitItem[] ListItemTerms { get { return listItemTerm; } }
		
		// バナー情報のリストを取る
		public List<SSvBannerBaseData> BannerList
		{
			// Banners with a start or end of 0 always pass. Others pass when CurrentTime in
			// milliseconds lies within start..end inclusive; for example, at 1,000 s (1,000,000
			// ms) a banner ending at 1,000,000 still shows. The result is a new list sorted by
			// ascending id.
			get
			{
				List<SSvBannerBaseData> list = new List<SSvBannerBaseData>();
				{
					foreach (SSvBannerBaseData banner in this.bannerList)
					{
						if (banner.start == 0 || banner.end == 0)
						{
							list.Add(banner);
						}
						else if ((TimeManager.CurrentTime * 1000) >= banner.start && (TimeManager.CurrentTime * 1000) <= banner.end)
						{
							list.Add(banner);
						}
					}
				}
				list.Sort((SSvBannerBaseData x, SSvBannerBaseData y) =>
				{
					if (x.id > y.id) { return 1; }
					else if (x.id < y.id) { return -1; }
					else { return 0; }
				});

				return list; 
			}
		}
		//	通知数のDay3付きレスポンス日時を得たい
		public long GetResponseTimeStamp { get; private set; }
		//	通知数たち
		public int PresentNum { get; private set; }
		public int BattleNotificationNum { get; private set; }
		public int FriendNotificationNum { get; private set; }
		public int EmblemNotificationNum { get; private set; }
		public int GashaNotificationNum { get; set; }

		//	ショップ系
		public bool ShopcCampaign { get; private set; }
		//	ユニット関連
		public bool UnitNew { get; private set; }
		//	マトリクストレーダー関連
		public int TraderListNum { get; private set; }

		//	限定商品系
		public long PremiumPackEnd { get; private set; }	// チケットの有効期限
		public int PremiumPackState { get; set; }			// 購入状態

        #region Special offer

        /// <summary>
        /// Returns only the offers IsValidOffer accepts, which may be an empty array, or null when
        /// no offers were sent.
        /// </summary>
        public SSvCpProductDataOffer[] GetSpecialStoreOffer()
        {
            if(offer != null && offer.Length > 0)
            {
                return Array.FindAll(offer, a => IsValidOffer(a));
            }

            return null;
        }

        /// <summary>
        /// A remaining count of 1 becomes -1 so that IsValidOffer hides the offer, and 2 or more
        /// drops by one. Counts of 0 or below and ids that are not found are left alone.
        /// </summary>
        public void PurchasedSpecialStoreOffer(long offerID)
        {
            int index = Array.FindIndex(offer, a => a.offer_id == offerID); 
            if(index >= 0)
            {
                SSvCpProductDataOffer o = offer[index];

                if(o.remain == 1)
                {
                    // 残り購入数が1の場合は -1　にして表示させない
                    o.remain = -1;
                }
                else if(o.remain >= 2)
                {
                    o.remain--;
                }
            }
        }

        /// <summary>
        /// Rejects offers whose absolute end time has passed or whose remain is negative; an end
        /// equal to CurrentTime still counts as valid.
        /// </summary>
        private bool IsValidOffer(SSvCpProductDataOffer offer)
        {
            if(offer.time < TimeManager.CurrentTime)
            {
                return false;
            }

            if(offer.remain < 0)
            {
                return false;
            }

            return true;
        }

        #endregion Special offer
        
        // マトリクストレーダー関連
		public bool IsNewTraderBadge { get { return isNewTraderBadge; } }
		public bool IsNewTraderOtherBadge { get { return isNewTraderOtherBadge; } }

		private bool isNewTraderBadge;
		private bool isNewTraderOtherBadge;
	}

	#endregion
}

public class LimitItemData : ConnectBase
{
	public class LimitItem
	{
		public int				item_id;		// アイテムID
		public long				remainsec;		// 残り購入可能期間（秒）
		public long				limitdate;		// 購入可能期限（ミリ秒）
	};

	LimitItem[] itemList;

	public LimitItemData()
	{
		itemList = null;
	}

	public LimitItemData(LimitItem[] list)
	{
		itemList = list;
	}

	public LimitItem[] ItemList { get { return itemList; } }

	//　文字列からクライアント用のリストに変換
	public static LimitItem[] ConvertList(long currentTimeSec, SSvItemTerm[] list)
	{
		if (list != null && list.Length > 0)
		{
			// Each r_time is seconds left, and the deadline is turned into milliseconds; for
			// example, now 1,000 and r_time 60 give remainsec 60 and limitdate 1,060,000. Null or
			// empty input returns null.
			return Array.ConvertAll(list, a => new LimitItem { item_id = a.item_id, remainsec = a.r_time, limitdate = (currentTimeSec + a.r_time) * 1000 });
		}
		return null;
	}


	public void AbortRequest()
	{
		Abort();
	}

	/// <summary>
	/// 有効期限付きのアイテム情報取得
	/// </summary>
	public void RequestGameItemDetailWithDeadline(int item_def, Action<bool, ServerWebResponse> dlgt, ServerWebAccessManager.ErrorMessageHandler errorHandler)
	{
		// itemList is cleared before each result, so a failed request leaves it null. Here
		// remain_list holds absolute end times in seconds; for example, 1,060 at now 1,000 gives
		// limitdate 1,060,000 and remainsec 60. The caller's callback runs on both success and
		// failure.
		this.Request(GameInventoryConsumeDetailRequest.Create(item_def), (bool success, ServerWebResponse response) =>
		{
			this.itemList = null;

			if (success)
			{
				GameInventoryConsumeDetailResponse res = response as GameInventoryConsumeDetailResponse;
				if (res != null && res.remain_list != null)
				{
					long now = TimeManager.CurrentTime;
					this.itemList = Array.ConvertAll(res.remain_list, a => new LimitItem { item_id = item_def, limitdate = a * 1000, remainsec = a - now });
				}
			}

			if (dlgt != null)
			{
				dlgt(success, response);
			}
		}, true, errorHandler);
	}

	void OnDestroy()
	{
		Abort();
	}
}

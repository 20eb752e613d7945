/*
 * Builds the home-screen model from one GameHomeResponse. The constructor copies counters and
 * flags, sets chat and Twitter availability in SystemContext, turns relative offer times into
 * absolute ones, builds the limited-item and ticker-message lists, and hands user data to
 * UserInfo. Parties, offers and banners stay in private fields and are read through lookups that
 * filter by the current server time. Static state outlives instances: popup offer IDs gathered by
 * AddPopupStore until GetPopupSpecialStoreOffer consumes them, and a flag that builds the
 * limited-item list only for the first model created.
 */
using System;
using System.Collections.Generic;

public class MyPageDataModel {
	// マイページでポップアップするスペシャルオファーのIDリスト
	public static List<long> mypagePopupOfferIDs = new List<long>();

	// 期間限定アイテム情報を通知済みか
	static bool isPoppedupLimitItem = false;

	#region メイン画面から取得した各種情報を格納しているField
	private SSvUnitParty[] party;               //!< パーティ

	private List<SSvBannerBaseData> bannerList; //!< バナー情報リスト

	private SSvCpProductDataOffer[] offer;      //!< スペシャルオファー情報リスト

	private SSvUserStamina userStamina;         //!< スタミナ
	#endregion

	#region メイン画面から取得した各種情報をプロパティで返すPublicProperty
	public long GetResponseTimeStamp { get; private set; }
	public int PresentNum { get; private set; }                 //!< プレゼント(報酬受取)
	public int ClearedMissionNum { get; private set; }
	public int BattleNotificationNum { get; private set; }      //!< 対戦
	public int FriendNotificationNum { get; private set; }      //!< フレンド
	public int GashaNotificationNum { get; set; }				//!< ガシャ	
	public bool ShopcCampaign { get; private set; }             //!< ショップキャンペーン
	public bool UnitNew { get; private set; }                   //!< ユニット獲得時に付与されるNEW
	public int TraderListNum { get; private set; }              //!< 商人(総数-最大フレンド数)
	public bool ConquestRefresh { get; private set; }           //!< 制海権情報更新
	public int ArenaNum { get; private set; }                   //!< アリーナ
	public int CurrentPt { get; private set; }                  //!< 所持ポイント
	public int GekitaiEventFlg { get; private set; }            //!< 撃滅イベント判定
	/// <summary>
	/// Counts the units of the party chosen by CurrentPt; 0 when there is no party data.
	/// </summary>
	public int UnitNum {
		get {
			SSvUnitParty party = EquippedParty();
			if (party != null) {
				return party.unit.Length;
			}
			return 0;
		}
	}
	public int ShipID {
		get {
			SSvUnitParty party = EquippedParty();
			return party.cap.bid;
		}
	}

	public int RaidCount { get; private set; }                  //!< レイド残回数

	public long PremiumPackEnd { get; private set; }			//!< プレミアムパック終了時間(UTC)

	public int PremiumPackState { get; set; }					//!< プレミアムパックの状態 0:未販売、1:終了済み(残存)、2:販売中

	private bool isPremiumPackEnd = false;

	public bool IsPremiumPackEnd {
		get { return isPremiumPackEnd; }
		set { isPremiumPackEnd = value; }
	}

	private LimitItemData.LimitItem[] listItemTerm;

	/// <summary>
	/// Null unless this was the first model built and its response had term entries.
	/// </summary>
	public LimitItemData.LimitItem[] ListItemTerms {
		get { return listItemTerm; }
	}

	private SSvRewardPrize[] rewardPrizeList;

	// 報酬リストを取得
	public SSvRewardPrize[] RewardPrizeList {
		get { return rewardPrizeList; }
	}

	public List<SSvBannerBaseData> BannerList
	{
		get
		{
			// Each read builds a new list. start and end are millisecond values, hence CurrentTime
			// * 1000; a banner with start or end 0 is shown whatever the time, otherwise both
			// bounds are inclusive. The result is sorted by ascending id.
			var list = new List<SSvBannerBaseData>();
			foreach (SSvBannerBaseData bd in bannerList)
			{
				if (bd.start == 0 || bd.end == 0)
				{
					list.Add(bd);
				}
				else
				{
					var ct = TimeManager.CurrentTime * 1000;
					if (ct >= bd.start && ct <= bd.end)
					{
						list.Add(bd);
					}
				}
			}
			list.Sort((x, y) => 
			{
				if (x.id > y.id) { return 1; }
				else if (x.id < y.id) { return -1; }
				return 0;
			});
			return list;
		}
	}
	#endregion

	public List<string> telopMessageList = new List<string>();

	public MyPageDataModel(GameHomeResponse response) {
		// Features are on only when the response sends 1; any other value seals them. The Twitter
		// flag also decides below whether Twitter banners are dropped.
		SystemContext.TWITTER_SEALED = (response.twitter_exec_on != 1);
		SystemContext.CHAT_SEALED = (response.chat_exec_on != 1);

		#region メイン画面から取得した情報を返すPropertyの初期化
		SSvUserStamina stamina = new SSvUserStamina();
		stamina.st = response.user.st;
		stamina.st_max = response.user.st_max;
		stamina.st_time = response.user.st_time;
		stamina.st_time_max = response.user.st_time_max;
		this.userStamina = stamina;

		BattleNotificationNum = response.q_cnt;
		FriendNotificationNum = response.f_cnt;
		GashaNotificationNum = response.g_cnt;
		ShopcCampaign = (response.cs_cnt > 0);
		UnitNew = (response.tac_fg == 1);
		// Example: ts_cnt 3 + tp_cnt 2 - ts_max 4 gives 1; the result is negative when the two
		// counts together stay below ts_max.
		TraderListNum = response.ts_cnt + response.tp_cnt - response.ts_max;//-(フレンド枠数-マイページで使用する部分ではこの差分を使用する)
		PresentNum = response.new_stock.present;
		// Adds two counts from the response into one badge number.
		ClearedMissionNum = response.m_flg + response.pm_cnt;
		RaidCount = response.raid_cnt;
		offer = response.offer;
		ConquestRefresh = response.seiha_new > 0;
		PremiumPackEnd = response.p_time;
		PremiumPackState = response.p_icon;
		GekitaiEventFlg = response.gekitai_event_flg;
		
		SceneManager.ClearStackScene();
		ArenaNum = 0;
		#endregion

		// ct is compared directly with offer.time and term r_time; banner and ticker checks
		// multiply the current time by 1000 for their millisecond fields.
		var ct = TimeManager.CurrentTime;
		
		if (offer != null) {
			for (int i = 0; i < offer.Length; i++) {
				// Turns a positive relative time into an absolute expiry that IsValidOffer
				// compares with the current time. Example: time 3600 received at ct 1000 becomes
				// 4600. A time of 0 or less is left as is and fails IsValidOffer while the current
				// time is positive.
				if (offer[i].time > 0) { offer[i].time += ct; }
			}
		}
		
		listItemTerm = null;

		// The flag is set before term is checked, so even a response without term entries uses up
		// the one chance to build the list.
		if (!MyPageDataModel.isPoppedupLimitItem) {
			MyPageDataModel.isPoppedupLimitItem = true;

			if (response.term != null && response.term.Length > 0) {
				listItemTerm = new LimitItemData.LimitItem[response.term.Length];

				for (int i = 0; i < listItemTerm.Length; i++) {
					// remainsec is the time left from ct and goes negative once r_time has passed;
					// limitdate scales r_time by 1000 to a millisecond timestamp.
					listItemTerm[i] = new LimitItemData.LimitItem(){ 
						item_id = response.term[i].item_id,
						remainsec = response.term[i].r_time - ct,
						limitdate = response.term[i].r_time * 1000,
					};
				}
			}
		}

		CurrentPt = response.main;
		// Kept as received; EquippedParty indexes it by CurrentPt.
		party = response.party;

		// 開催中のイベント
		EventContext.SetEventList(response.now_event_ids);

		// バナー取得
		bannerList = DataContext.GetBannerData(0, false);
		if (SystemContext.TWITTER_SEALED) {
			// Twitter banners are removed from the only list BannerList reads, so it never returns
			// them while Twitter is sealed.
			bannerList.RemoveAll(t => t.action_type == (int)SSvBannerActionTypeDef.banner_twitter_action);
		}

		// telopMessageList の作成
		if (DataContext.telop != null && DataContext.telop.Length != 0) {
			// 取得した SSvTelopMessageData の telop_disp_type = NORMAL を抜き出す
			SSvTelopMessageBaseData[] array = Array.FindAll (DataContext.telop, t => t.disp_type == 0);

			// pri の値で昇順に並び替え
			Array.Sort<SSvTelopMessageBaseData> (array, (x, y) => {
				// Never returns 0: x goes first only when its pri is lower, giving ascending pri
				// with no fixed order among equal values.
				return y.pri > x.pri ? -1 : 1;
			}
			);

			// 並び替えた SSvTelopMessageData の telop_disp_type = NORMAL を検査
			// テロップとして利用出来るか調べる
			// mesに表示するテロップの情報が入っているので telopMessageList に格納
			foreach(var i in array )
			{
				// CheckTelopTime appends in array order, so telopMessageList ends up ordered by
				// pri. The list is not cleared first; each new model starts with an empty one.
				CheckTelopTime (i);
			}
		}

		rewardPrizeList = response.rp_list;

		// ユーザー情報
		UserInfo.Inst.InitInfo(response.user, response.pilot_list);
	}

	/// <summary>
	/// Adds each ID once and skips duplicates already queued. The list is static, so IDs queued
	/// before a model exists are still seen by GetPopupSpecialStoreOffer on that model.
	/// </summary>
	public static void AddPopupStore(long[] offer_ids) {
		if (offer_ids != null) {
			for (int i = 0; i < offer_ids.Length; i++) {
				if (!mypagePopupOfferIDs.Contains(offer_ids[i])) { mypagePopupOfferIDs.Add(offer_ids[i]); }
			}
		}
	}

	#region 表示に必要なパーティ情報や装着キャラ情報にアクセスしやすくしたメソッドの実装
	/**
	 * 出撃パーティ情報を取得
	 * 
	 * @return 出撃パーティ情報
	 */
	public SSvUnitParty EquippedParty() {
		// CurrentPt, from response.main, is a position in the party array, not a party id;
		// GetParty looks parties up by id instead.
		int index = CurrentPt;
		return GetPartyFromIndex(index);
	}

	/// <summary>
	/// ユニット更新
	/// （出撃パーティのユニット情報を変更予定のユニット情報に）
	/// </summary>
	/// <param name="unit_new">変更予定の艦船</param>
	public void UpdatePartyUnit(SSvUnit unit_new) {
		// Walks every party: a unit with the same uid is replaced by unit_new, and any other unit
		// holding the same p_chip_uid has it set to 0, so that chip stays only with the updated
		// unit.
		if (party != null) {
			for (int i = 0; i < party.Length; i++) {
				if (party[i] != null && party[i].unit != null) {
					for (int k = 0; k < party[i].unit.Length; k++) {
						if (party[i].unit[k] != null) {
							if (party[i].unit[k].uid == unit_new.uid) {
								party[i].unit[k] = unit_new;
							}
							else if (party[i].unit[k].p_chip_uid == unit_new.p_chip_uid) {
								party[i].unit[k].p_chip_uid = 0;
							}
						}
					}
				}
			}
		}
    }

	/**
	 * 出撃パーティー編成のユニット情報を取得
	 * 
	 * @return ユニット情報配列
	 */
	public SSvUnit[] EquippedPartyUnit() {
		SSvUnitParty party = EquippedParty();
		if (party != null) {
			return party.unit;
		}
		return null;
	}

	/**
	 * パーティインデックスからパーティ情報を取得
	 * 
	 * @param
	 * @return パーティ情報
	 */
	public SSvUnitParty GetPartyFromIndex(int idx) {
		if (party != null) {
			return party[idx];
		}
		return null;
	}

	/**
	 * パーティ情報を取得
	 * 
	 * @return パーティ情報
	 */
	public SSvUnitParty GetParty(int partId){
		SSvUnitParty obj = null;
		// Matches on the party's id field and gives null when no party matches.
		obj = Array.Find(party, t => t.id == partId);
		return obj;
	}
	
	/**
	 * パーティのユニットを取得
	 * 
	 * @return ユニット情報
	 */
	public SSvUnit GetPartyUnit(int partyId, long uniqId){
		SSvUnit obj = null;
		obj = Array.Find(GetParty(partyId).unit, t => t.uid == uniqId);
		return obj;
	}
	
	/**
	 * パーティの艦長情報を取得
	 * 
	 * @return 艦長情報
	 */
	public SSvCaptain GetPartyCaption(int partyId){
		SSvCaptain obj = null;
		obj = GetParty(partyId).cap;
		return obj;
	}
	
	/**
	 * パーティの補助機を取得
	 * 
	 * @return 補助機情報
	 */
	public SSvSupport GetPartySupport(int partyId, long uniqId){
		SSvSupport obj = null;
		obj = Array.Find(GetParty(partyId).sup, t => t.uid == uniqId);
		return obj;
	}
	#endregion


	#region UI上の各種件数を返すPublicMethod
	public string GetTelop(int index) {
		// An empty or missing list gives the empty string rather than an index error.
		if (telopMessageList == null || telopMessageList.Count == 0) {
			return string.Empty;
		}

		return telopMessageList[index];  
	}

	/// <summary>
	/// スペシャルオファー情報を取得
	/// </summary>
	public SSvCpProductDataOffer[] GetSpecialStoreOffer() {
		// 有効期間のスペシャルオファーのリストを返す
		if (offer != null && offer.Length > 0) {
			// Returns only offers that pass IsValidOffer, possibly an empty array; null only when
			// no offers exist at all.
			return Array.FindAll<SSvCpProductDataOffer>(offer, a => IsValidOffer(a));
		}
		return null;
	}

	/// <summary>
	/// スペシャルオファー情報を取得(ポップアップ用)
	/// </summary>
	/// <param name="withClear">リストのクリアを許可するなら true、チェック目的なら false</param>
	public SSvCpProductDataOffer[] GetPopupSpecialStoreOffer(bool withClear = true) {
		SSvCpProductDataOffer[] result = null;

		// ポップアップ用のオファーストアのstoreIDリストにアイテがある場合
		// 有効期間内にあることを確認する。
		if (mypagePopupOfferIDs != null && mypagePopupOfferIDs.Count > 0) {
			List<SSvCpProductDataOffer> dest = new List<SSvCpProductDataOffer>();
			for (int i = 0; i < mypagePopupOfferIDs.Count; i++) {
				// A null offer array gives no match; IDs
				// with no matching or valid offer are dropped.
				int index = offer != null ? Array.FindIndex<SSvCpProductDataOffer>(offer, a => a.offer_id == mypagePopupOfferIDs[i]) : -1;
				if (index >= 0 && IsValidOffer(offer[index])) {
					dest.Add(offer[index]);
				}
			}
			result = dest.ToArray();
		}

		// With withClear false the queue stays, so the same offers can be checked again before the
		// popup is shown.
		if (withClear) {
			mypagePopupOfferIDs.Clear();
		}

		return result;
	}

	/// <summary>
	/// オファー商品出品数更新
	/// </summary>
	/// <param name="offerID">オファーID</param>
	public void PurchasedSpecialStoreOffer(long offerID) {
		int index = Array.FindIndex<SSvCpProductDataOffer>(offer, a => a.offer_id == offerID);
		if (index >= 0) {
			var dest = offer[index];

			// Buying the last one sets remain to -1, which IsValidOffer rejects; 0 or a negative
			// value is left unchanged, and 0 still counts as valid. Example: remain 3 becomes 2.
			if (dest.remain == 1) {
				// 残数が１件だった場合それは購入したので
				// クライアント的には-1にする扱いとする。
				dest.remain = -1;
			} else if (dest.remain >= 2) {
				dest.remain = dest.remain - 1;
			}
		}
	}

	int GetCurrentWeek() {
		int wk = -1;
		// The weekday comes from the server time, not the device clock, so weekday ticker rules
		// follow the server date.
		DateTime dd = TimeUtil.ServerTime2DateTime(TimeManager.CurrentTime, true);
		//0-日 1-月 2-火 3-水 4-木 5-金 6-土
		switch (dd.DayOfWeek) {
			case DayOfWeek.Sunday: 		wk = (int)TelopMessageWeekDef.SUN; 	break;
			case DayOfWeek.Monday: 		wk = (int)TelopMessageWeekDef.MON; 	break;
			case DayOfWeek.Tuesday: 	wk = (int)TelopMessageWeekDef.TUE; 	break;
			case DayOfWeek.Wednesday: 	wk = (int)TelopMessageWeekDef.WED; 	break;
			case DayOfWeek.Thursday: 	wk = (int)TelopMessageWeekDef.THU; 	break;
			case DayOfWeek.Friday: 		wk = (int)TelopMessageWeekDef.FRI; 	break;
			case DayOfWeek.Saturday: 	wk = (int)TelopMessageWeekDef.SAT; 	break;
		}
		return wk;
	}

	void CheckTelopTime(SSvTelopMessageBaseData tb) {
		// start を取得
		long start_time = tb.start;
		// wk があるかどうか
		// 時が0,月が0,日が0 の状態は wk が存在する事を指す
		if (start_time == 0) {
			// wk を検査
			// start_time == 0 end_time == 0
			// start_week = ?, end_week = ?
			// wk_start から wk_end の間 今を含む
			if(tb.wk_start != -1 && tb.wk_end != -1)
			{
				CheckTelopWeek (tb);
			}
		} else {
			// start_time > now_time
			// end_time
			// start_time <     now_time     < end_time
			// start_time <  end_time  < now_time
			long end_time = tb.end;
			if (end_time == 0) {
				if (TimeManager.CurrentTime * 1000 > start_time) {

					// start_time <                      now_time
					// start_week = ?, end_week = ?
					//    wk_start   <        now_time   < 6
					// 0 <        now_time        < wk_end
					if (tb.wk_start != -1)
					{
						CheckTelopWeek (tb);
					}
					// テロップを表示
					// mesに表示するテロップの情報が入っているので telopMessageList に格納
					else
					{
						telopMessageList.Add(tb.msg);
					}
				}
			} else {
				// start_time <     now_time     < end_time
				// start_time <                  < now_time
				// start_week = ?, end_week = ?
				//    wk_start   <        now_time   < wk_end
				if (TimeManager.CurrentTime * 1000 > start_time && TimeManager.CurrentTime * 1000 < end_time) {
					if (tb.wk_start != -1)
					{
						CheckTelopWeek (tb);
					}
					// テロップを表示
					// mesに表示するテロップの情報が入っているので telopMessageList に格納
					else
					{
						telopMessageList.Add(tb.msg);
					}
				}
			}
		}
	}

	void CheckTelopWeek(SSvTelopMessageBaseData tb){
		// wk_end -1 means a single weekday: only wk_start matches.
		if (tb.wk_end == -1) {
			if(GetCurrentWeek() == tb.wk_start)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
		} else if (tb.wk_start > tb.wk_end) {
			if(GetCurrentWeek() == tb.wk_start)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
			else if(GetCurrentWeek() == tb.wk_end)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
			// wk_start から 6 までの間であるかどうか
			else if(GetCurrentWeek() > tb.wk_start && GetCurrentWeek() <= 6)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
			// 0 から wk_end までの間であるかどうか
			else if(GetCurrentWeek() < tb.wk_end && GetCurrentWeek() >= 0)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
		} else if (tb.wk_start < tb.wk_end) {
			// An ordinary range with inclusive ends: for 1 to 3, the equality tests match 1 and 3
			// and the strict test below matches 2. These cases do not overlap, so each message is
			// added at most once.
			if(GetCurrentWeek() == tb.wk_start)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
			else if(GetCurrentWeek() == tb.wk_end)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
			
			if(GetCurrentWeek() > tb.wk_start && GetCurrentWeek() < tb.wk_end)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
		} else if (tb.wk_start == tb.wk_end) {
			if(GetCurrentWeek() == tb.wk_start)
			{
				// テロップを表示
				// mesに表示するテロップの情報が入っているので telopMessageList に格納
				telopMessageList.Add(tb.msg);
			}
		}
	}

	/// <returns>有効なオファーなら true</returns>
	private bool IsValidOffer(SSvCpProductDataOffer offer) {
		// Rejects expired offers and ones marked sold out by PurchasedSpecialStoreOffer (remain
		// -1); remain 0 passes.
		if (offer.time < TimeManager.CurrentTime) { return false; }
		if (offer.remain < 0) { return false; }
		return true;
	}
	#endregion
}

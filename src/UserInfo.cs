/*
 * Holds the client-side copy of one player's account state as a single shared instance: profile
 * and rank, premium currency split into purchased and free parts, many item counters, inventory
 * lists, and three regenerating resources (AP, BP, EP). InitInfo loads everything from a login
 * status record. The Update*, Recover* and Extension* methods send requests through the inherited
 * Request call and, on success, write the server's figures back into these fields before calling
 * the caller's callback. Regeneration is simulated locally: each Init*Info call turns a server
 * snapshot into a list of absolute times at which one point returns, and the Current* getters
 * count how many of those times have passed. Item counts are reset and rebuilt by SetItemInfo,
 * then read and written by id through GetItemCount, SetItemCount and AddItemCount, whose default
 * branches fall through to the per-id inventory lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UserInfo : ConnectBase
{
	private static UserInfo inst;
	/// <summary>
	/// Raised by the Cp setter after each redistribution, even when neither part changed; writes
	/// made through CpAccounting, CPFree or InitInfo do not raise it.
	/// </summary>
	public Action onUpdateCP;

	/// <summary>
	/// Creates the shared instance on first access; every later read returns the same object, so
	/// state loaded by InitInfo is seen by all callers.
	/// </summary>
	public static UserInfo Inst
	{
		get{
			if (inst == null) {
				inst = new UserInfo ();
			}
			return inst;
		}
	}

	/// <summary>
	/// Absolute times, in ascending order, at which one AP point is regained after the last server
	/// snapshot; rebuilt by InitStaminaInfo. If entry i has passed, i + 1 points have come back.
	/// </summary>
	List<long> recoveryTimeList = new List<long>();
	/// <summary>
	/// BP counterpart of recoveryTimeList, built by InitBpInfo and read by CurrentBp and the
	/// RemainSecBp getters.
	/// </summary>
	List<long> recoveryBpTimeList = new List<long>();
	/// <summary>
	/// EP counterpart, built by InitEpInfo and read by CurrentEp and NextEpTime.
	/// </summary>
	List<long> recoveryEpTimeList = new List<long>();
	/// <summary>
	/// AP value from the last server snapshot; CurrentStamina adds regenerated points on top of it,
	/// and it changes only when a new snapshot is applied.
	/// </summary>
	int responseStamina = 0; // APの表示用値取得

	int responseBp = 0; // BPの表示用値取得

	int responseEp = 0; // EPの表示用値取得
	/// <summary>
	/// Because the timeline is ascending, scanning from the end stops at the last time already
	/// passed, and index i there means i + 1 points returned. Example: snapshot 7 with times [1120,
	/// 1420, 1720] and now 1500: index 2 has not passed, index 1 has, so the result is 7 + 2 = 9.
	/// With nothing passed or an empty list the snapshot value is returned unchanged. The strict
	/// comparison counts a point only after its time, not at it.
	/// </summary>
	public int CurrentStamina{
		get {
			long now_time = TimeManager.CurrentTime;
			int now_stamina = responseStamina;
			//通信時のスタミナを起点として自然回復ぶんを加算
			for (int i = recoveryTimeList.Count - 1; i >= 0; i--)
			{
				if (now_time > recoveryTimeList[i])
				{
					return now_stamina + (i + 1);
				}
			}
			return now_stamina;
		}
	}

	/// <summary>
	/// Set by InitInfo and again by InitStaminaInfo from each snapshot.
	/// </summary>
	public int MaxStamina { get; private set; }

	/// <summary>
	/// Fraction of the AP bar, capped at 1 so a value above the maximum still draws a full bar; it
	/// reads through Inst rather than this.
	/// </summary>
	public float StaminaBarValue
	{
		get{
			return Mathf.Min(1, (float)Inst.CurrentStamina / (float)Inst.MaxStamina);
		}
	}

	/// <summary>
	/// The st_time_max of the last snapshot; InitStaminaInfo spreads the missing points over this
	/// span.
	/// </summary>
	public int MaxStaminaTime { get; private set; }

	/// <summary>
	/// Time at which AP is full again, which is the last timeline entry, or 0 when nothing is
	/// recovering.
	/// </summary>
	public long StaminaRecoverLastTime
	{
		get{
			if (recoveryTimeList != null && recoveryTimeList.Count > 0)
			{
				return recoveryTimeList[recoveryTimeList.Count-1];
			}
			return 0;
		}
	}

	/// <summary>
	/// バトルポイント取得
	/// </summary>
	/// <value>The current stamina.</value>
	public int CurrentBp{
		// Same counting as CurrentStamina, applied to the BP snapshot and BP timeline.
		get {
			long now_time = TimeManager.CurrentTime;
			int now_bp = responseBp;
			//通信時のスタミナを起点として自然回復ぶんを加算
			for (int i = recoveryBpTimeList.Count - 1; i >= 0; i--)
			{
				if (now_time > recoveryBpTimeList[i])
				{
					return now_bp + (i + 1);
				}
			}
			return now_bp;
		}
	}

	/// <summary>
	///バトルポイントの最大値取得
	/// </summary>
	/// <value>The max stamina.</value>
	public int MaxBp { get; private set; }

	/// <summary>
	/// バトルポイント回復のための残り時間取得
	/// </summary>
	/// <value>The max stamina time.</value>
	public long RemainSecBpRecover
	{
		// Time left until the last BP entry, that is until BP is full, clamped to 0 once that time
		// has passed; also 0 when the timeline is empty.
		get{
			if (recoveryBpTimeList != null && recoveryBpTimeList.Count > 0)
			{
				long remain = recoveryBpTimeList[recoveryBpTimeList.Count - 1] - TimeManager.CurrentTime;
				if (remain < 0)
				{
					remain = 0;
				}
				return remain;
			}
			return 0;
		}
	}

	/// <summary>
	/// Scans forward for the first entry still in the future and returns the time left until it,
	/// which is the wait for the next single BP point. Example: times [1120, 1420] at now 1300:
	/// 1120 has passed and 1420 has not, so the result is 120. Returns 0 when every entry has
	/// passed or none exist.
	/// </summary>
	public long RemainSecBpRecoverNearest{
		get{
			long now_time = TimeManager.CurrentTime;
			for (int i = 0; i < recoveryBpTimeList.Count; i++)
			{
				if (now_time < recoveryBpTimeList[i])
				{
					return recoveryBpTimeList[i] - now_time;
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Eマテリアル取得
	/// </summary>
	/// <value>The current stamina.</value>
	public int CurrentEp{
		// Same counting as CurrentStamina; the null check falls back to the snapshot value when
		// the list is absent.
		get{
			int now_stamina = responseEp;

			if (recoveryEpTimeList != null)
			{
				long now_time = TimeManager.CurrentTime;

				for (int i = recoveryEpTimeList.Count - 1; i >= 0; i--)
				{
					if (now_time > recoveryEpTimeList[i])
					{
						return now_stamina + (i+1);
					}
				}
			}

			return now_stamina;
		}
	}

	public long NextEpTime{
		get{
			// Time until the next EP point. It first assumes no point has passed and uses the
			// first entry minus now, then scans down from the second-to-last entry for the last
			// passed index i and uses entry i + 1 instead. Example: times [1120, 1420, 1720]: at
			// now 1000 nothing has passed and the result is 120; at now 1300 index 0 has passed,
			// giving 1420 - 1300 = 120. An empty timeline gives 0, and a single entry skips the
			// loop.
			long recoveryTime = 0;
			if (recoveryEpTimeList != null)
			{
				long now_time = TimeManager.CurrentTime;

				if (recoveryEpTimeList.Count > 0)
				{
					recoveryTime = recoveryEpTimeList [0] - now_time;
				}

				for (int i = recoveryEpTimeList.Count - 2; i >= 0; i--)
				{
					if (now_time > recoveryEpTimeList[i])
					{
						recoveryTime = recoveryEpTimeList[i + 1] - now_time;
						break;
					}
				}
			}

			return recoveryTime;
		}
	}

	/// <summary>
	///Eマテリアルの最大値取得
	/// </summary>
	/// <value>The max stamina.</value>
	public int MaxEp { get; private set; }

	/// <summary>
	///Eマテリアルの表示用率取得
	/// </summary>
	/// <value>The stamina bar value.</value>
	public float EpBarValue
	{
		get{
			// Same capped ratio as StaminaBarValue, for EP.
			return Mathf.Min(1, (float)Inst.CurrentEp / (float)Inst.MaxEp);
		}
	}

	/// <summary>
	///Eマテリアルの全快までの時間取得
	/// </summary>
	/// <value>The max stamina time.</value>
	public int MaxEpTime { get; private set; }

	/// <summary>
	/// ユーザー名
	/// </summary>
	/// <value>The name.</value>
	public string Name{ get; set;}

	/// <summary>
	/// 経験値
	/// </summary>
	/// <value>The user exp.</value>
	public int UserExp{ get; set;}

	/// <summary>
	/// 達成率
	/// </summary>
	/// <value>The user exp bar value.</value>
	public float UserExpBarValue{
		// Progress through the current rank as a fraction. A rank equal to the rank table length
		// counts as the top rank and gives 0. Otherwise it is (UserExp - this rank's threshold) /
		// (next rank's threshold - this rank's threshold); example: thresholds 100 and 300 with
		// UserExp 150 give 50 / 200 = 0.25. The divisor is an int difference, but the numerator is
		// a float, so the division is done in floating point.
		get{
			//ユーザーレベルがＭＡＸだったら表示しないこと！
			if(Inst.Rank == DataContext.user_rank.Length)
			{
				return 0f;
			}

			SSvUserRankBaseData data = DataContext.GetUserRank(Inst.Rank, false);
			SSvUserRankBaseData dataNext = DataContext.GetUserRank(Inst.Rank+1, false);

			float rate = (float)UserExp - (float)data.exp;
			return rate / (dataNext.exp - data.exp);
		}
	}

	/// <summary>
	/// 次のレベルまで残りの経験値
	/// </summary>
	/// <value>The user exp bar value.</value>
	public int RemainingExp{
		// Experience still needed for the next rank: the next rank's threshold minus UserExp, or 0
		// at the top rank. Example: next threshold 300 and UserExp 150 give 150.
		get{
			if (inst.Rank == DataContext.user_rank.Length)
			{
				return 0;
			}
			SSvUserRankBaseData dataNext = DataContext.GetUserRank(Inst.Rank + 1, false);
			return dataNext.exp - UserExp;
		}
	}

	/// <summary>
	/// 次のレベルまでの経験値
	/// </summary>
	/// <value>The user next exp.</value>
	public int UserNextExp{ get; set;}

	/// <summary>
	/// ランク
	/// </summary>
	/// <value>The rank.</value>
	public int Rank{ get; set;}

	/// <summary>
	/// ユニットの総数
	/// </summary>
	/// <value>The card.</value>
	public int CardNum{
		// Total of units and reinforce materials; UpdateCardList recomputes both parts from the
		// card list.
		get{
			return UnitCardNum + ReinforceCardNum;
		}
	}

	/// <summary>
	/// ユニット数
	/// </summary>
	/// <value>The unit card.</value>
	public int UnitCardNum{ get; set;}

	/// <summary>
	/// 合成素材数
	/// </summary>
	/// <value>The reinforce card.</value>
	public int ReinforceCardNum{ get; set;}

	/// <summary>
	/// ユニット最大数
	/// </summary>
	/// <value>The card max.</value>
	public int CardMax{ get; set;}

	/// <summary>
	/// パーツ数
	/// </summary>
	/// <value>The parts.</value>
	public int PartsNum{ get; set;}

	/// <summary>
	/// パーツ最大数
	/// </summary>
	/// <value>The parts max.</value>
	public int PartsMax{ get; set;}

	/// <summary>
	/// アリーナ強化用パーツ
	/// </summary>
	/// <value>The V parts.</value>
	public int VPartsNum{ get; set;}
	/// <summary>
	/// アリーナ強化用パーツ最大数
	/// </summary>
	/// <value>The V parts.</value>
	public int VPartsMax{ get; set;}

	/// <summary>
	/// パイロットチップ数
	/// </summary>
	/// <value>The parts.</value>
	public int PilotChipNum{ get; set;}

	/// <summary>
	/// ゴールド
	/// </summary>
	/// <value>The gold.</value>
	public int Gold{ get; set;}

	/// <summary>
	/// Purchased part of the premium currency, exposed on its own through CpAccounting.
	/// </summary>
	private int cp = 0;
	/// <summary>
	/// Free part of the premium currency, exposed on its own through CPFree.
	/// </summary>
	private int freeCp = 0;

	/// <summary>
	/// The combined balance. The setter takes a new total and decides which part absorbs the
	/// change. If the total still covers the free part, the purchased part becomes total minus
	/// free. Otherwise, if it covers the purchased part, the free part becomes total minus
	/// purchased. If it is below both parts, neither changes. Example: purchased 5 and free 3, then
	/// set 7, gives purchased 4; purchased 0 and free 10, then set 9, gives free 9. onUpdateCP
	/// fires in every case.
	/// </summary>
	public int Cp
	{
		get{
			return this.cp + this.freeCp;
		}
		set {
			// ここで購入ｏｒフリーを分配
			// 購入のみが前提とする
			if(value >= freeCp){
				cp = value - freeCp;
			}
			else if(value >= cp)
			{
				freeCp = value - cp;
			}

			// 変更を通達
			if(onUpdateCP != null)
				onUpdateCP();
		}
	}

	/// <summary>
	/// CP(最近の購入分から)
	/// </summary>
	/// <value>The cp accounting.</value>
	public int CpAccounting{
		// Plain accessor for the purchased part; unlike Cp, it does not raise onUpdateCP, so
		// server figures applied through it do not notify listeners.
		get { return cp; }
		set { cp = value; }
	}

	/// <summary>
	/// CP(無料分)
	/// </summary>
	/// <value>The cpFree.</value>
	public int CPFree {
		get { return freeCp; }
		set { freeCp = value; }
	}

	/// <summary>
	/// Backing field for CPFragment; the item-id switches read and write it directly.
	/// </summary>
	int Cpfragment = 0;

	/// <summary>
	/// DISKメダル
	/// </summary>
	/// <value>The dp.</value>
	public int Dp{ get; set;}

	/// <summary>
	/// CP欠片
	/// </summary>
	public int CPFragment {
		get {
			return Cpfragment;
		}
		set {
			Cpfragment = value;
		}
	}

	/// <summary>
	/// チップ
	/// </summary>
	/// <value>The s chip.</value>
	public int SChip{ get; set;}

	/// <summary>
	/// レイドポイント
	/// </summary>
	/// <value>The raid point.</value>
	public int RaidPt{ get; set;}

	/// <summary>
	/// レイドコイン
	/// </summary>
	/// <value>The raid point.</value>
	public int RaidCoin { get; set; }

	/// <summary>
	/// 東方チップ
	/// </summary>
	/// <value>The touha chip.</value>
	public int TouhaChip{ get; set;}

	/// <summary>
	/// レイドチップ
	/// </summary>
	/// <value>The raid chip.</value>
	public int RaidChip{ get; set;}

	/// <summary>
	/// 甦りのライブラリチップ
	/// </summary>
	/// <value>The kourin chip.</value>
	public int KourinChip{ get; set;}

	/// <summary>
	/// 特殊素材チップ
	/// </summary>
	/// <value>The kourin chip.</value>
	public int SpecialChip { get; set; }

	/// <summary>
	/// フィーバーエネルギー
	/// </summary>
	/// <value>The raid chip.</value>
	public int FeverEnergy{ get; set;}

	/// <summary>
	/// レイドボスポイント
	/// </summary>
	/// <value>The raid boss point.</value>
	public int RaidBossPt{ get; set;}

	/// <summary>
	/// リマスター素材
	/// </summary>
	/// <value>The material remodel.</value>
	public int MaterialRemodel{ get; set;}

	/// <summary>
	/// アルファの素材
	/// </summary>
	/// <value>The material alpha.</value>
	public int MaterialAlpha{ get; set;}

	/// <summary>
	/// ベータの素材
	/// </summary>
	/// <value>The material beta.</value>
	public int MaterialBeta{ get; set;}

	/// <summary>
	/// ガンマの素材
	/// </summary>
	/// <value>The material gamma.</value>
	public int MaterialGamma{ get; set;}

	/// <summary>
	/// デルタの素材
	/// </summary>
	/// <value>The material delta.</value>
	public int MaterialDelta{ get; set;}

	/// <summary>
	/// スタミナポーション
	/// </summary>
	/// <value>The pot stamina.</value>
	public int PotStamina{ get; set;}

	/// <summary>
	/// パワーポーション
	/// </summary>
	/// <value>The pot power.</value>
	public int PotPower{ get; set;}

	/// <summary>
	/// リバイブ
	/// </summary>
	/// <value>The pot revive.</value>
	public int PotRevive{ get; set;}

	/// <summary>
	/// Eポーション
	/// </summary>
	/// <value>The pot ep.</value>
	public int PotEp{ get; private set; }

	/// <summary>
	/// MAPジュース
	/// </summary>
	/// <value>The pot ep.</value>
	public int PotMp{ get; private set; }

	/// <summary>
	/// Big MAPジュース
	/// </summary>
	/// <value>The pot ep.</value>
	public int PotMp1000 { get; private set; }

	/// <summary>
	/// プレミアムガチャチケット
	/// </summary>
	/// <value>The gacha premium.</value>
	public int GachaPremium{ get; set;}

	/// <summary>
	/// SRガチャ
	/// </summary>
	/// <value>The gacha s.</value>
	public int GachaSR{ get; set;}

	/// <summary>
	/// SR確定ガチャ
	/// </summary>
	/// <value>The gacha s.</value>
	public int GachaSR_15 { get; set; }

	/// <summary>
	/// SR早期確定ガチャ
	/// </summary>
	/// <value>The gacha s.</value>
	public int GachaSR_20 { get; set; }

	/// <summary>
	/// SR優待確定ガチャ
	/// </summary>
	/// <value>The gacha s.</value>
	public int GachaSR_25 { get; set; }

	/// <summary>
	/// SSRガチャ
	/// </summary>
	/// <value>The gacha ss.</value>
	public int GachaSSR{ get; set;}

	/// <summary>
	/// SSR確定ガチャ
	/// </summary>
	/// <value>The gacha ss.</value>
	public int GachaSSR_10{ get; set;}

	/// <summary>
	/// SSR早期確定ガチャ
	/// </summary>
	/// <value>The gacha ss.</value>
	public int GachaSSR_15 { get; set; }

	/// <summary>
	/// AP回復薬10
	/// </summary>
	/// <value>The ap recover10.</value>
	public int ApRecover10{ get; set;}

	/// <summary>
	/// BP回復薬1
	/// </summary>
	/// <value>The bp recover1.</value>
	public int BpRecover1{ get; set;}

	/// <summary>
	/// EP回復薬5
	/// </summary>
	/// <value>The ep recover5.</value>
	public int EpRecover5{ get; set;}

	/// <summary>
	/// アリーナメダル
	/// </summary>
	/// <value>The arena medal.</value>
	public int ArenaMedal{get;set;}

	/// <summary>
	/// 覚醒チケット
	/// </summary>
	/// <value>The arena medal.</value>
	public int AwakeUnitTicket { get; set; }

	/// <summary>
	/// パイロットチップチケット
	/// </summary>
	/// <value>The arena medal.</value>
	public int PilotChipTicket{ get; set; }

	/// <summary>
	/// Sシップパーツ
	/// </summary>
	/// <value>The ss chip.</value>
	public int SSChip{ get; set; }

	/// <summary>
	/// スキップパスポート
	/// </summary>
	/// <value>The ss chip.</value>
	public int SkipPassPort { get; set; }

	/// <summary>
	///所持MERAインベントリ一覧
	/// </summary>
	/// <value>The inventory mera list.</value>
	public List<SSvInventory> EnergyList{get;set;}

	/// <summary>
	/// 所持オマケのチケットインベントリ一覧
	/// </summary>
	/// <value>The omake ticket inventory list.</value>
	public List<SSvInventory> OmakeTicketList{get;set;}

	/// <summary>
	/// 所持アイテムで期間ありのフラグ一覧
	/// </summary>
	/// <value>The inventory mera list.</value>
	public List<SSvInventory> TermFlagList{get;set;}

	/// <summary>
	/// 所持限界突破ﾌﾗｸﾞﾒﾝﾄ
	/// </summary>
	/// <value>The inventory LBFragment list.</value>
	public List<SSvInventory> LBFragmentList{get;set;}

	/// <summary>
	/// 消費アイテムリスト
	/// </summary>
	/// <value>The consume list.</value>
	public List<SSvInventory> ConsumeList{
		get{
			// Builds a fresh list on every read. It holds one SSvInventory for each consumable
			// counter whose value is above 0, in the fixed order below, followed by the entries of
			// OmakeTicketList when that list exists. Those last entries are added as the same
			// objects, so changing them through this list changes OmakeTicketList too.
			List<SSvInventory> list = new List<SSvInventory>();

			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.PotStamina, PotStamina);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.ApRecover10,ApRecover10);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.PotPower, PotPower);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.BpRecover1,BpRecover1);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.PotEp, PotEp);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.EpRecover5,EpRecover5);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.PotMp, PotMp);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.PotMp1000, PotMp1000);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.FeverEnergy, FeverEnergy);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaPremium, GachaPremium);
			// 現行のガチャ用チケット
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaSR, GachaSR);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaSR_15, GachaSR_15);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaSR_20, GachaSR_20);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaSR_25, GachaSR_25);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaSSR, GachaSSR);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaSSR_10, GachaSSR_10);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.GachaSSR_15, GachaSSR_15);
			// カレント以上に重要なものではないが落とすと問題はあるかも
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.ArenaMedal,ArenaMedal);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.AwakeUnitTicket, AwakeUnitTicket);
			// The PilotChip item type is counted from PilotChipTicket, the same mapping
			// GetItemCount uses.
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.PilotChip, PilotChipTicket);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.SSChip,SSChip);
			AddSSvInventoryList(list, (int)GlobalDefine.ItemType.SpecialChip, SpecialChip);
			AddSSvInventoryList(list,(int)GlobalDefine.ItemType.SkipPassPort,SkipPassPort);

			if(this.OmakeTicketList != null)
			{
				list.AddRange(this.OmakeTicketList);
			}

			return list;
		}
	}

	/// <summary>
	///所持PANインベントリ一覧
	/// </summary>
	/// <value>The inventory pan list.</value>
	public List<SSvInventoryParts> PartsList{get;set;}

	/// <summary>
	///所持パイロットチップインベントリ一覧
	/// </summary>
	/// <value>The inventory pilotchip list.</value>
	public List<SSvInventoryPilotChip> PilotChipList{get;set;}

	/// <summary>
	///所持強化用パーツ一覧
	/// </summary>
	/// <value>The inventory vparts list.</value>
	public List<SSvInventoryArenaParts> VPartsList { get; set; }

	/// <summary>
	///所持ユニット一覧
	/// </summary>
	/// <value>The inventory unit list.</value>
	public List<SSvCard> CardList{get;set;}

	/// <summary>
	/// 所持できるコスト
	/// </summary>
	/// <value>The max cost.</value>
	public int MaxCost {
		get {
			// Cost capacity: the rank table's cost for the current rank plus AdditiveCost. When
			// the table has no entry for the rank, a base of 1 is used in its place.
			SSvUserRankBaseData rankBaseData = DataContext.GetUserRank(Rank, true);
			if(rankBaseData == null)
			{
				return 1 + this.AdditiveCost;
			}

			return rankBaseData.cost + this.AdditiveCost;
		}
	}

	/// <summary>
	/// 「最大所持コスト」を値づけた時の追加コスト
	/// </summary>
	public int AdditiveCost;

	/// <summary>
	/// 追加コストが期限切れになる時刻（値の取得は10分ごとに行う状態に落ち着いたので、その時差含めてここで持つ値）
	/// </summary>
	public long CostAdditiveEndTime;

	/// <summary>
	/// 進化したユニットを育成（マイルーム）の所持ユニットリストでNew表示するかどうか
	/// </summary>
	public bool EvolveUnitNew { get; private set; }

	/// <summary>
	/// 開始時アカウントデータ取得
	/// </summary>
	public void InitInfo(SSvUserStatus userStatus, SSvInventoryPilotChip[] _inventoryPilotChipList = null)
	{
		// Overwrites profile, currency and capacity fields from the status record.
		// ReinforceCardNum is zeroed here and only becomes accurate once UpdateCardList counts the
		// card list.
		this.Name = userStatus.name;
		this.UserExp = userStatus.exp;
		this.UserNextExp = userStatus.exp_next;
		this.Rank = userStatus.rank;
		this.cp = userStatus.cp_buy;
		this.freeCp = userStatus.cp_free;
		this.UnitCardNum = userStatus.card;
		this.ReinforceCardNum = 0;
		this.CardMax = userStatus.card_max;
		this.PartsNum = userStatus.parts;
		this.PartsMax = userStatus.parts_max;
		this.VPartsNum = userStatus.vparts;
		this.VPartsMax = userStatus.vparts_max;
		this.MaxStamina = userStatus.st_max;

		// SetItemInfo clears every item counter and per-id list before rebuilding them from
		// i_list, so nothing that reads item counts should run before it.
		this.SetItemInfo(userStatus.i_list);

		// Each Init*Info call turns the status snapshot into a recovery timeline anchored at the
		// current time.
		this.InitStaminaInfo(userStatus.st, userStatus.st_max, userStatus.st_time, userStatus.st_time_max);

		this.MaxBp = userStatus.bp_max;
		this.InitBpInfo(userStatus.bp, userStatus.bp_max, userStatus.bp_time, userStatus.bp_time_max);

		this.MaxEp = userStatus.ep_max;
		this.InitEpInfo(userStatus.ep, userStatus.ep_max, userStatus.ep_time, userStatus.ep_time_max);

		// Cleared on each load; UpdateConsumeList later sets it from the server's flag.
		this.EvolveUnitNew = false;

		// Keeps the tutorial manager's rank in step with the rank just loaded.
		Tutorial.TutorialSealedManager.UserRank = this.Rank;

		// The pilot chip list is loaded only while it is still null, so later InitInfo calls keep
		// the existing list. A caller-supplied array avoids a second request; otherwise it is
		// fetched with an empty callback, because UpdatePilotChipList stores the result itself.
		if(this.PilotChipList == null)
		{
			if(_inventoryPilotChipList != null)
			{
				// Titleシーンにて取ってきているので、そのデータを使う
				SetPilotChipList(_inventoryPilotChipList);
			}
			else
			{
				this.UpdatePilotChipList((bool success)=>
					{
					}
				);
			}
		}

		// Also done only while the list is null; UpdateCardList stores the cards and recounts
		// them, so the empty callback only discards the success flag.
		if(this.CardList == null)
		{
			// ユーザーカード取得がバトル中の不定タイミングのため、
			// 念の為初回のInfo取得で所持カードを最新にしておく
			this.UpdateCardList((bool success2)=>
				{
				}
				);
		}
	}

	/// <summary>
	/// ユーザー名変更
	/// </summary>
	public bool UpdateUserName(string newName, Action<bool> onFinished, ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null)
	{
		// On success, the name is taken from the response rather than from newName, and the chat
		// manager's initialized flag is cleared so chat initializes again. onFinished receives the
		// success flag whether the request succeeded or not, and the method returns whatever
		// Request returns.
		return Request(GameUserRenameRequest.Create(newName), (bool success, ServerWebResponse response) =>
			{
				if(success)
				{
					GameUserRenameResponse res = response as GameUserRenameResponse;
					if(res != null)
					{
						this.Name = res.name;
					}
					//ログイン前の取得失敗などフラグを落として再取得させる
					SingletonBase<ChatManager>.Instance.FlagOnceInitialized = false;
				}

				if(onFinished != null)
				{
					onFinished(success);
				}
			}
			, true
			, errmsgHandler
		);
	}

	/// <summary>
	/// アイテムインベントリ更新
	/// </summary>
	public bool UpdateConsumeList(Action<bool> onFinished)
	{
		// Replaces every item counter and per-id list from the server list through SetItemInfo,
		// then sets EvolveUnitNew when tac_fg is 1.
		return Request(GameInventoryConsumeListRequest.Create(), (bool success, ServerWebResponse response) =>
			{
				if(success)
				{
					GameInventoryConsumeListResponse res = response as GameInventoryConsumeListResponse;
					if(res != null)
					{
						this.SetItemInfo(res.list);

						this.EvolveUnitNew = (res.tac_fg == 1) ? true : false;
					}
				}

				if(onFinished != null)
				{
					onFinished(success);
				}
			}
			, true
		);
	}

	/// <summary>
	/// 所持パーツリストの更新
	/// </summary>
	public bool UpdatePartsList(Action<bool> onFinished)
	{
		return Request(GameInventoryPartsListRequest.Create(), (bool success, ServerWebResponse response) =>
			{
				if(success)
				{
					GameInventoryPartsListResponse res = response as GameInventoryPartsListResponse;
					if(res != null)
					{
						// Copies the server array into a new list and takes PartsNum from its
						// length, so the count matches the list just received.
						this.PartsList = new List<SSvInventoryParts>(res.list);

						this.PartsNum = res.list.Length;
					}
				}

				if(onFinished != null)
				{
					onFinished(success);
				}
			}
			, true
		);
	}

	/// <summary>
	/// パーツ枠上限値拡張
	/// </summary>
	/// <param name="onFinished">On finished.</param>
	public void ExtensionPartsLimit(Action<bool> onFinished = null)
	{
		//「パーツインベントリ上限拡張」ショップリストのID:1001番
		LimitExtensionWin.ExtensionLimit( Localization.Get( "SHOP_SELECT_NUM_WIN_TITLE" ), 1001, null, (SSvShopList shopData)=>{
			//確認ウィンドウへ
			if( Cp < shopData.price ){
				//CP足りない
				CommonDialog.ShowOKDialog( null, Localization.Get( "SHOP_BUY_NG" ), Localization.Get( "SHOP_BUY_WIN_BUTTON" ), null, null, new CommonDialogSE{ open=SECommonDef.WINDOW_CLOSE, center=SECommonDef.BUTTON_OK } );
				// The balance is checked on the client before any request is sent; on a shortfall
				// the dialog is shown, no purchase is made and the caller is told false.
				if(onFinished != null)
				{
					onFinished(false);
				}
				return;
			}

			//メイン画面へ
			Request( GameShopPurchaseRequest.Create( shopData.id, 1 ),
				(bool success, ServerWebResponse response)=>{
					if( success ){
						// Both currency parts are replaced with the server's figures instead of
						// being reduced locally by the price.
						GameShopPurchaseResponse	res = (GameShopPurchaseResponse)response;
						this.CPFree = res.cp_free;
						this.CpAccounting = res.cp_buy;
						PartsMax += shopData.num;//この段階で書き換え。返ってくる強化用パーツ個数だと過去のだから
						// The dialog formats the new PartsMax, so the increment above has to
						// happen first.
						CommonDialog.ShowOKDialog( null, string.Format(Localization.Get( "SHOP_BUY_PARTS_EXTENSION_RESULT" ), PartsMax), Localization.Get( "SHOP_BUY_WIN_BUTTON" ), null, null, null, false );	//「パーツ枠を『0』へ拡張しました」
					}
					if(onFinished != null)
					{
						onFinished(success);
					}
				}
				, true
			);
		}, null);
	}

	/// <summary>
	/// パイロットチップインベントリを更新
	/// </summary>
	public bool UpdatePilotChipList(Action<bool> onFinished)
	{
		// Storage and counting are delegated to SetPilotChipList, so this path and the array
		// InitInfo passes in are handled the same way.
		return Request(GameInventoryPilotChipListRequest.Create(), (bool success, ServerWebResponse response) =>
			{
				if(success)
				{
					GameInventoryPilotChipListResponse res = response as GameInventoryPilotChipListResponse;
					if(res != null)
					{
						SetPilotChipList(res.list);
					}
				}

				if(onFinished != null)
				{
					onFinished(success);
				}
			}
			, true
		);
	}

	public void SetPilotChipList(SSvInventoryPilotChip[] list)
	{
		// Rebuilds the list from scratch, keeping only non-null entries whose b_id and u_id are
		// both positive. PilotChipNum is taken from the raw array length, so it also counts
		// entries that were left out: 5 entries with one u_id of 0 give a list of 4 and a count of
		// 5. A null array leaves an empty list and a count of 0.
		PilotChipNum = 0;
		this.PilotChipList = new List<SSvInventoryPilotChip> ();

		if (list != null)
		{
			foreach (SSvInventoryPilotChip data in list)
			{
				if (data != null && data.b_id > 0 && data.u_id > 0)
				{
					this.PilotChipList.Add (data);
				}
			}

			PilotChipNum = list.Length;
		}
	}

	/// <summary>
	/// 所持アリーナ強化パーツリストの更新
	/// </summary>
	public bool UpdateVPartsList(Action<bool> onFinished)
	{
		return Request(GameInventoryArenaPartsListRequest.Create(), (bool success, ServerWebResponse response) =>
			{
				if (success)
				{
					GameInventoryArenaPartsListResponse res = response as GameInventoryArenaPartsListResponse;
					if (res != null)
					{
						// Same list-and-count refresh as UpdatePartsList, for arena parts.
						this.VPartsList = new List<SSvInventoryArenaParts>(res.list);

						this.VPartsNum = res.list.Length;

						// When the response carries campaign data, it is pushed through the static
						// setters of the change confirmation window and the reinforce view, which
						// then hold those values.
						if(res.c_list != null)
						{
							VPartsChangeConfirmWindow.SetCampaignGold(res.c_list);
							VPartsReinforceView.SetCampaignGold(res.c_list);
							VPartsReinforceView.SetCampaignSuccessGold(res.c_list);
							VPartsReinforceView.SetCampaignSuccessCP(res.c_list);
						}
					}
				}

				if (onFinished != null)
				{
					onFinished(success);
				}
			}
			, true
			);
	}

	/// <summary>
	/// アリーナ強化用パーツ枠上限値拡張
	/// </summary>
	/// <param name="onFinished">On finished.</param>
	public void ExtensionVPartsLimit(Action<bool> onFinished = null)
	{
		//「アリーナパーツインベントリ上限拡張」ショップリストのID:1006番
		LimitExtensionWin.ExtensionLimit( Localization.Get( "SHOP_SELECT_NUM_WIN_TITLE" ), 1006, null, (SSvShopList shopData)=>{
			//確認ウィンドウへ
			if( Cp < shopData.price ){
				//CP足りない
				CommonDialog.ShowOKDialog( null, Localization.Get( "SHOP_BUY_NG" ), Localization.Get( "SHOP_BUY_WIN_BUTTON" ), null, null, new CommonDialogSE{ open=SECommonDef.WINDOW_CLOSE, center=SECommonDef.BUTTON_OK } );
				// As in ExtensionPartsLimit, the balance is checked locally and a shortfall ends
				// the flow with false before any request.
				if(onFinished != null)
				{
					onFinished(false);
				}
				return;
			}

			//メイン画面へ
			Request( GameShopPurchaseRequest.Create( shopData.id, 1 ),
				(bool success, ServerWebResponse response)=>{
					if( success ){
						GameShopPurchaseResponse	res = (GameShopPurchaseResponse)response;
						this.CPFree = res.cp_free;
						this.CpAccounting = res.cp_buy;
						VPartsMax += shopData.num;//この段階で書き換え。返ってくる強化用パーツ個数だと過去のだから
						// The dialog formats the new VPartsMax, so the increment above has to
						// happen first.
						CommonDialog.ShowOKDialog( null, string.Format(Localization.Get( "SHOP_BUY_VPARTS_EXTENSION_RESULT" ), VPartsMax), Localization.Get( "SHOP_BUY_WIN_BUTTON" ), null, null, null, false );	//「パーツ枠を『0』へ拡張しました」
					}
					if(onFinished != null)
					{
						onFinished(success);
					}
				}
				, true
			);
		}, null);
	}

	/// <summary>
	/// 所持ユニットリストの更新
	/// </summary>
	public bool UpdateCardList(Action<bool> onFinished = null)
	{
		return Request(GameUserCardListRequest.Create(), (bool success, ServerWebResponse response) =>
			{
				if(success)
				{
					GameUserCardListResponse res = response as GameUserCardListResponse;
					if (res != null)
					{
						// Replaces the card list, then recounts it: UNIT cards go to UnitCardNum
						// and REINFORCE cards to ReinforceCardNum, and cards of any other type
						// count toward neither. FindAll returns an empty list when nothing
						// matches, so a missing type gives a count of 0.
						this.CardList = new List<SSvCard>(res.list);
						List<SSvCard> units = this.CardList.FindAll(t => t.type == (int)GlobalDefine.CardType.UNIT);
						this.UnitCardNum = units != null ? units.Count : 0;

						List<SSvCard> materials = this.CardList.FindAll(t => t.type == (int)GlobalDefine.CardType.REINFORCE);
						this.ReinforceCardNum = materials != null ? materials.Count : 0;
					}
				}

				if(onFinished != null)
				{
					onFinished(success);
				}
			}
			, true
		);
	}

	/// <summary>
	/// ＡＰ回復
	/// </summary>
	public bool RecoverAp(int consumeType, int id, Action<bool> onFinished)
	{
		// consumeType selects how the recovery is paid. For the Item type, the matching counter is
		// set to the server's remaining count res.cnt rather than decremented locally, and other
		// item ids leave all counters as they are. For the CP type, both currency parts come from
		// the response. After any successful response the AP timeline is rebuilt from the returned
		// stamina and the local notification manager is given the new values.
		return Request( GameUserRecoverApRequest.Create( consumeType, id ), (bool _success, ServerWebResponse response) =>
			{
				if(_success)
				{
					GameUserRecoverApResponse res = response as GameUserRecoverApResponse;
					if(res != null)
					{
						if(consumeType==(int)GlobalDefine.RecoverItemConsumeType.Item)
						{//アイテム消費タイプの場合
							if( id == (int)GlobalDefine.ItemType.PotStamina )
							{//APディンクス
								this.PotStamina = res.cnt;
							}
							else if( id == (int)GlobalDefine.ItemType.ApRecover10 )
							{//AP回復薬10
								this.ApRecover10 = res.cnt;
							}
						}
						else if(consumeType==(int)GlobalDefine.RecoverItemConsumeType.CP)
						{//CP消費タイプの場合
							this.CpAccounting = res.cp_buy;
							this.CPFree = res.cp_free;
						}

						// apの状態更新
						this.InitStaminaInfo(res.stamina.st, res.stamina.st_max, res.stamina.st_time, res.stamina.st_time_max);

						LocalPushManager.UpdateUserStamia(res.stamina);
					}
				}

				if(onFinished != null)
				{
					onFinished(_success);
				}
			}
			, true
		);
	}

	/// <summary>
	/// ＢＰ回復
	/// </summary>
	public bool RecoverBp(int consumeType, int itemDef, Action<bool> onFinished)
	{
		// Works like RecoverAp, except that payment by CP is applied locally as a decrement of one
		// through the Cp setter, which also raises onUpdateCP. The BP timeline is then rebuilt
		// from the response.
		return Request(GameUserRecoverBpRequest.Create(consumeType, itemDef), (bool _success, ServerWebResponse response) =>
			{
				if (_success)
				{
					GameUserRecoverBpResponse res = response as GameUserRecoverBpResponse;
					if (res != null)
					{
						if (consumeType == (int)GlobalDefine.RecoverItemConsumeType.Item)
						{//アイテム消費タイプの場合

							if(itemDef == (int)GlobalDefine.ItemType.PotPower)
							{//BPドリンク
								this.PotPower = res.cnt;
							}else if(itemDef == (int)GlobalDefine.ItemType.BpRecover1)
							{//Ｂ回復薬1
								this.BpRecover1 = res.cnt;
							}
						}
						else if (consumeType == (int)GlobalDefine.RecoverItemConsumeType.CP)
						{//CP消費タイプの場合
							--this.Cp;
						}

						this.InitBpInfo(res.stamina.bp, res.stamina.bp_max, res.stamina.bp_time, res.stamina.bp_time_max);

						LocalPushManager.UpdateUserStamia(res.stamina);
					}
				}

				if(onFinished != null)
				{
					onFinished(_success);
				}
			}
			, true
		);
	}

	/// <summary>
	/// ＥＰ回復
	/// </summary>
	public bool RecoverEp(int consumeType, int itemDef, Action<bool> onFinished)
	{
		// Same shape as RecoverBp, applied to the EP counters and the EP timeline.
		return Request( GameUserRecoverEpRequest.Create( consumeType, itemDef ), (bool success, ServerWebResponse response) =>
			{
				if( success )
				{
					GameUserRecoverEpResponse	res = response as GameUserRecoverEpResponse;
					if( res != null )
					{
						if(consumeType==(int)GlobalDefine.RecoverItemConsumeType.Item)
						{//アイテム消費タイプの場合
							if(itemDef == (int)GlobalDefine.ItemType.PotEp)
							{//EPディンクス
								this.PotEp = res.cnt;
							}else if(itemDef == (int)GlobalDefine.ItemType.EpRecover5)
							{//Ｅ回復薬5
								this.EpRecover5 = res.cnt;
							}
						}
						else if( consumeType == (int)GlobalDefine.RecoverItemConsumeType.CP )
						{//CP消費タイプの場合
							--this.Cp;
						}

						InitEpInfo( res.stamina.ep, res.stamina.ep_max, res.stamina.ep_time, res.stamina.ep_time_max );

						LocalPushManager.UpdateUserStamia(res.stamina);
					}
				}
				if(onFinished != null)
				{
					onFinished(success);
				}
			}
			, true
		);
	}

	/// <summary>
	/// ＭＰ回復
	/// </summary>
	public bool RecoverMp(int consumeType, int itemDef, Action<bool, ServerWebResponse> onFinished)
	{
		// Updates the MAP juice counters, or deducts one CP as RecoverBp does, but rebuilds no
		// timeline. The raw response is passed to onFinished together with the success flag.
		return Request( GameUserRecoverMpRequest.Create( consumeType, itemDef ), (bool success, ServerWebResponse response) =>
			{
				if( success )
				{
					GameUserRecoverMpResponse	res = response as GameUserRecoverMpResponse;
					if( res != null )
					{
						if(consumeType==(int)GlobalDefine.RecoverItemConsumeType.Item)
						{//アイテム消費タイプの場合
							if(itemDef == (int)GlobalDefine.ItemType.PotMp)
							{//MAPジュース
								this.PotMp = res.cnt;
							}else if(itemDef == (int)GlobalDefine.ItemType.PotMp1000)
							{//BIGMAPジュース
								this.PotMp1000 = res.cnt;
							}
						}
						else if( consumeType == (int)GlobalDefine.RecoverItemConsumeType.CP )
						{//CP消費タイプの場合
							--this.Cp;
						}

						LocalPushManager.UpdateUserStamia(res.stamina);
					}
				}
				if(onFinished != null)
				{
					onFinished(success, response);
				}
			}
			, true
		);
	}

	/// <summary>
	/// ＡＰ、ＢＰ、ＥＰ現在値取得
	/// </summary>
	public bool UpdateStaminaInfo(Action<bool> onFinished, Action<SSvUserStamina> onResponse = null)
	{
		// Only the AP timeline is rebuilt here; the whole stamina record is handed to onResponse,
		// and local BP and EP state is left as it was. Unlike the other requests, no third
		// argument is passed to Request.
		return Request( GameUserStaminaRequest.Create(), (bool success, ServerWebResponse response) =>
			{
				if(success)
				{
					GameUserStaminaResponse res = response as GameUserStaminaResponse;
					if(res != null)
					{
						InitStaminaInfo(res.stamina.st, res.stamina.st_max, res.stamina.st_time, res.stamina.st_time_max);

						if(onResponse != null)
						{
							onResponse(res.stamina);
						}

						LocalPushManager.UpdateUserStamia(res.stamina);
					}
				}

				if(onFinished != null)
				{
					onFinished(success);
				}
			}
		);
	}


	/// <summary>
	/// Builds recoveryTimeList with one absolute time per missing point. The first point comes at
	/// now + st_time, and the rest of st_time_max is split evenly over the remaining points.
	/// Example: st 7, st_max 10, st_time 120, st_time_max 720, now 1000: three points are missing,
	/// the first entry is 1120, and the remaining 600 is shared by two points at 300 each, giving
	/// 1420 and 1720. Integer division drops any remainder, so 700 over three points gives a step
	/// of 233 and a last entry at now + st_time + 699.
	/// </summary>
	public void InitStaminaInfo(int st, int st_max, int st_time, int st_time_max)
	{
		//自然回復の時間
		recoveryTimeList.Clear ();

		this.responseStamina = st;

		MaxStamina = st_max;
		// All entries are anchored to this one clock reading, so CurrentStamina counts from the
		// moment the snapshot was applied.
		long now_time = TimeManager.CurrentTime;
		MaxStaminaTime = st_time_max;
		//回復分
		int stamina_recovery_count = Mathf.Max(0, st_max - st);
		// The Max clamp keeps the count at 0 when AP is at or above the maximum. When st_time is
		// 0, the first step is skipped and every missing point is spaced over the whole
		// st_time_max from now. The loop divides only when the count is above 0.
		int recovery_remain_time = MaxStaminaTime;

		//回復する値が0以上だったら
		if (st_time != 0) {
			//一番最初を登録して
			recoveryTimeList.Add (now_time + st_time);

			//減らしたオフセットに
			recovery_remain_time = recovery_remain_time - st_time;

			//回復分を１つ減らす
			stamina_recovery_count--;
		}

		//残回復分
		for (int i = 0; i < stamina_recovery_count; i++) {
			//次以降の分を保存しておく
			recoveryTimeList.Add(now_time + st_time + ( recovery_remain_time / stamina_recovery_count ) * ( i + 1 ) );
		}
	}

	/// <summary>
	/// Maps an experience total to a rank using DataContext.user_rank, which must be non-empty and
	/// ordered by ascending exp threshold. At or above the last threshold it returns the table
	/// length as the top rank. Otherwise it returns the rank just below the first entry whose
	/// threshold exceeds exp. Example: thresholds 0, 100 and 300 for ranks 1 to 3 and exp 150: the
	/// first threshold above 150 belongs to rank 3, giving 2.
	/// </summary>
	public int GetUserLvFromExp(int exp)
	{
		if(exp>= DataContext.user_rank[DataContext.user_rank.Length-1].exp)
		{
			return DataContext.user_rank.Length;
		}
		foreach (SSvUserRankBaseData data in DataContext.user_rank) {
			if(data.exp > exp)
			{
				return data.rank-1;
			}
		}
		return 1;
	}

	/// <summary>
	/// アイテム系数字のクリア
	/// </summary>
	private void ClearItemCount()
	{
		// Zeroes the item counters and replaces the four per-id lists with new empty ones;
		// profile, CP, capacity and card counts are not touched.
		this.CPFragment = 0;
		this.PotStamina = 0;
		this.PotPower = 0;
		this.PotRevive = 0;
		this.PotEp = 0;
		this.PotMp = 0;
		this.PotMp1000 = 0;
		this.GachaPremium = 0;
		this.Gold = 0;
		this.Dp = 0;
		this.SChip = 0;
		this.RaidPt = 0;
		this.RaidCoin = 0;
		this.TouhaChip = 0;
		this.RaidChip = 0;
		this.KourinChip = 0;
		this.FeverEnergy = 0;
		this.RaidBossPt = 0;
		this.GachaSR = 0;
		this.GachaSR_15 = 0;
		this.GachaSR_20 = 0;
		this.GachaSR_25 = 0;
		this.GachaSSR = 0;
		this.GachaSSR_10 = 0;
		this.GachaSSR_15 = 0;
		this.MaterialRemodel = 0;
		this.MaterialAlpha = 0;
		this.MaterialBeta = 0;
		this.MaterialGamma = 0;
		this.MaterialDelta = 0;
		this.ApRecover10 = 0;
		this.BpRecover1 = 0;
		this.EpRecover5 = 0;
		this.ArenaMedal = 0;
		this.AwakeUnitTicket = 0;
		this.SpecialChip = 0;
		this.PilotChipTicket = 0;
		this.SSChip = 0;
		this.SkipPassPort = 0;
		this.EnergyList = new List<SSvInventory>();
		this.OmakeTicketList = new List<SSvInventory>();
		this.TermFlagList = new List<SSvInventory>();
		this.LBFragmentList = new List<SSvInventory>();
	}

	/// <summary>
	/// アイテム系数字の取得
	/// </summary>
	public int GetItemCount(int item_id)
	{
		// Returns the counter for a known item type. Any other id is looked up in OmakeTicketList,
		// EnergyList and LBFragmentList in that order, and a later match overwrites an earlier
		// one. That branch needs the three lists to exist, which ClearItemCount sets up through
		// SetItemInfo. An id found nowhere gives 0.
		int cnt = 0;
		switch(item_id)
		{
		case (int)GlobalDefine.ItemType.PotStamina:
			cnt = PotStamina;
			break;
		case (int)GlobalDefine.ItemType.PotPower:
			cnt = PotPower;
			break;
		case (int)GlobalDefine.ItemType.PotEp:
			cnt = PotEp;
			break;
		case (int)GlobalDefine.ItemType.PotMp:
			cnt = PotMp;
			break;
		case (int)GlobalDefine.ItemType.PotMp1000:
			cnt = PotMp1000;
			break;
		case (int)GlobalDefine.ItemType.ArenaMedal:
			cnt = ArenaMedal;
			break;
		case (int)GlobalDefine.ItemType.GachaPremium:
			cnt = GachaPremium;
			break;
		case (int)GlobalDefine.ItemType.MaterialRemodel:
			cnt = MaterialRemodel;
			break;
		case (int)GlobalDefine.ItemType.Gold:
			cnt = Gold;
			break;
		case (int)GlobalDefine.ItemType.Dp:
			cnt = Dp;
			break;
		case (int)GlobalDefine.ItemType.SChip:
			cnt = SChip;
			break;
		case (int)GlobalDefine.ItemType.RaidPt:
			cnt = RaidPt;
			break;
		case (int)GlobalDefine.ItemType.RaidCoin:
			cnt = RaidCoin;
			break;
		case (int)GlobalDefine.ItemType.TouhaChip:
			cnt = TouhaChip;
			break;
		case (int)GlobalDefine.ItemType.RaidChip:
			cnt = RaidChip;
			break;
		case (int)GlobalDefine.ItemType.KourinChip:
			cnt = KourinChip;
			break;
		case (int)GlobalDefine.ItemType.FeverEnergy:
			cnt = FeverEnergy;
			break;
		case (int)GlobalDefine.ItemType.RaidBossPt:
			cnt = RaidBossPt;
			break;
		case (int)GlobalDefine.ItemType.GachaSR:
			cnt = GachaSR;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_15:
			cnt = GachaSR_15;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_20:
			cnt = GachaSR_20;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_25:
			cnt = GachaSR_25;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR:
			cnt = GachaSSR;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR_10:
			cnt = GachaSSR_10;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR_15:
			cnt = GachaSSR_15;
			break;
		case (int)GlobalDefine.ItemType.AwakeUnitTicket:
			cnt = AwakeUnitTicket;
			break;
		case (int)GlobalDefine.ItemType.PilotChip:
			cnt = PilotChipTicket;
			break;
		case (int)GlobalDefine.ItemType.SSChip:
			cnt = SSChip;
			break;
		case (int)GlobalDefine.ItemType.SkipPassPort:
			cnt = SkipPassPort;
			break;
		case (int)GlobalDefine.ItemType.Material_Alpha:
			cnt = MaterialAlpha;
			break;
		case (int)GlobalDefine.ItemType.Material_Beta:
			cnt = MaterialBeta;
			break;
		case (int)GlobalDefine.ItemType.Material_Gamma:
			cnt = MaterialGamma;
			break;
		case (int)GlobalDefine.ItemType.Material_Delta:
			cnt = MaterialDelta;
			break;
		case (int)GlobalDefine.ItemType.CpFragment:
			cnt = Cpfragment;
			break;
		case (int)GlobalDefine.ItemType.ApRecover10:
			cnt = ApRecover10;
			break;
		case (int)GlobalDefine.ItemType.BpRecover1:
			cnt = BpRecover1;
			break;
		case (int)GlobalDefine.ItemType.EpRecover5:
			cnt = EpRecover5;
			break;
		case (int)GlobalDefine.ItemType.SpecialChip:
			cnt = SpecialChip;
			break;
		default:
			// そのほか、オマケチケット、ＭＥＲＡ、限界突破ﾌﾗｸﾞﾒﾝﾄは保存場所が違う
			SSvInventory omake = OmakeTicketList.Find(t => t.id == item_id);
			if( omake != null ){
				cnt = omake.num;
			}
			SSvInventory mera = EnergyList.Find(t => t.id == item_id);
			if( mera != null ){
				cnt = mera.num;
			}
			SSvInventory LBFragment = LBFragmentList.Find(t => t.id == item_id);
			if( LBFragment != null ){
				cnt = LBFragment.num;
			}

			break;
		}

		//cntがマイナスだった時は0扱い
		return Mathf.Max(cnt, 0);
	}

	/// <summary>
	/// アイテム系数字の代入
	/// </summary>
	public void SetItemCount(int item_id, int cnt)
	{
		// Write counterpart of GetItemCount. For ids without a dedicated counter, every
		// ItemContext test that matches routes the value into its list, so an id classified as
		// more than one kind is written into each matching list.
		switch(item_id)
		{
		case (int)GlobalDefine.ItemType.PotStamina:
			PotStamina = cnt;
			break;
		case (int)GlobalDefine.ItemType.PotPower:
			PotPower = cnt;
			break;
		case (int)GlobalDefine.ItemType.PotEp:
			PotEp = cnt;
			break;
		case (int)GlobalDefine.ItemType.PotMp:
			PotMp = cnt;
			break;
		case (int)GlobalDefine.ItemType.PotMp1000:
			PotMp1000 = cnt;
			break;
		case (int)GlobalDefine.ItemType.ArenaMedal:
			ArenaMedal = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaPremium:
			GachaPremium = cnt;
			break;
		case (int)GlobalDefine.ItemType.MaterialRemodel:
			MaterialRemodel = cnt;
			break;
		case (int)GlobalDefine.ItemType.Gold:
			Gold = cnt;
			break;
		case (int)GlobalDefine.ItemType.Dp:
			Dp = cnt;
			break;
		case (int)GlobalDefine.ItemType.SChip:
			SChip = cnt;
			break;
		case (int)GlobalDefine.ItemType.RaidPt:
			RaidPt = cnt;
			break;
		case (int)GlobalDefine.ItemType.RaidCoin:
			RaidCoin = cnt;
			break;
		case (int)GlobalDefine.ItemType.TouhaChip:
			TouhaChip = cnt;
			break;
		case (int)GlobalDefine.ItemType.RaidChip:
			RaidChip = cnt;
			break;
		case (int)GlobalDefine.ItemType.KourinChip:
			KourinChip = cnt;
			break;
		case (int)GlobalDefine.ItemType.FeverEnergy:
			FeverEnergy = cnt;
			break;
		case (int)GlobalDefine.ItemType.RaidBossPt:
			RaidBossPt = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaSR:
			GachaSR = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_15:
			GachaSR_15 = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_20:
			GachaSR_20 = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_25:
			GachaSR_25 = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR:
			GachaSSR = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR_10:
			GachaSSR_10 = cnt;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR_15:
			GachaSSR_15 = cnt;
			break;
		case (int)GlobalDefine.ItemType.AwakeUnitTicket:
			AwakeUnitTicket = cnt;
			break;
		case (int)GlobalDefine.ItemType.PilotChip:
			PilotChipTicket = cnt;
			break;
		case (int)GlobalDefine.ItemType.SSChip:
			SSChip = cnt;
			break;
		case (int)GlobalDefine.ItemType.SkipPassPort:
			SkipPassPort = cnt;
			break;
		case (int)GlobalDefine.ItemType.CpFragment:
			Cpfragment = cnt;
			break;
		case (int)GlobalDefine.ItemType.Material_Alpha:
			MaterialAlpha = cnt;
			break;
		case (int)GlobalDefine.ItemType.Material_Beta:
			MaterialBeta = cnt;
			break;
		case (int)GlobalDefine.ItemType.Material_Gamma:
			MaterialGamma = cnt;
			break;
		case (int)GlobalDefine.ItemType.Material_Delta:
			MaterialDelta = cnt;
			break;
		case (int)GlobalDefine.ItemType.ApRecover10:
			ApRecover10 = cnt;
			break;
		case (int)GlobalDefine.ItemType.BpRecover1:
			BpRecover1 = cnt;
			break;
		case (int)GlobalDefine.ItemType.EpRecover5:
			EpRecover5 = cnt;
			break;
		case (int)GlobalDefine.ItemType.SpecialChip:
			SpecialChip = cnt;
			break;
		// SetOrNewSSvInventoryList ignores negative counts and creates an entry only for a count
		// above 0; an existing entry set to 0 stays in its list with num 0.
		default:
			// そのほか、オマケチケット、ＭＥＲＡ、限界突破ﾌﾗｸﾞﾒﾝﾄ取得は保存場所が違う
			if(ItemContext.IsOmakeTicket(item_id))
			{
				SetOrNewSSvInventoryList(OmakeTicketList, item_id, cnt);
			}
			// ItemTypeを使わずにIsEnergyを使っているのは、サーバー定義と合わないため
			if (ItemContext.IsEnergy(item_id))
			{
				SetOrNewSSvInventoryList(EnergyList, item_id, cnt);
			}
			// ItemTypeを使わずにIsLBFragmentを使っているのは、サーバー定義と合わないため
			if (ItemContext.IsLimitBreakFragment(item_id))
			{
				SetOrNewSSvInventoryList(LBFragmentList, item_id, cnt);
			}
			break;
		}
	}

	/// <summary>
	/// アイテム系数字の加算
	/// </summary>
	public void AddItemCount(int item_id, int add)
	{
		// Adds a delta, which may be negative, to the counter for item_id. Other ids go to the
		// matching per-id lists through AddOrNewSSvInventoryList, where an existing entry is
		// adjusted in place and a missing one is created only for a positive delta.
		switch(item_id)
		{
		case (int)GlobalDefine.ItemType.PotStamina:
			PotStamina += add;
			break;
		case (int)GlobalDefine.ItemType.PotPower:
			PotPower += add;
			break;
		case (int)GlobalDefine.ItemType.PotEp:
			PotEp += add;
			break;
		case (int)GlobalDefine.ItemType.PotMp:
			PotMp += add;
			break;
		case (int)GlobalDefine.ItemType.PotMp1000:
			PotMp1000 += add;
			break;
		case (int)GlobalDefine.ItemType.ArenaMedal:
			ArenaMedal += add;
			break;
		case (int)GlobalDefine.ItemType.GachaPremium:
			GachaPremium += add;
			break;
		case (int)GlobalDefine.ItemType.MaterialRemodel:
			MaterialRemodel += add;
			break;
		case (int)GlobalDefine.ItemType.Gold:
			Gold += add;
			break;
		case (int)GlobalDefine.ItemType.Dp:
			Dp += add;
			break;
		case (int)GlobalDefine.ItemType.SChip:
			SChip += add;
			break;
		case (int)GlobalDefine.ItemType.RaidPt:
			RaidPt += add;
			break;
		case (int)GlobalDefine.ItemType.RaidCoin:
			RaidCoin += add;
			break;
		case (int)GlobalDefine.ItemType.TouhaChip:
			TouhaChip += add;
			break;
		case (int)GlobalDefine.ItemType.RaidChip:
			RaidChip += add;
			break;
		case (int)GlobalDefine.ItemType.KourinChip:
			KourinChip += add;
			break;
		case (int)GlobalDefine.ItemType.FeverEnergy:
			FeverEnergy += add;
			break;
		case (int)GlobalDefine.ItemType.RaidBossPt:
			RaidBossPt += add;
			break;
		case (int)GlobalDefine.ItemType.GachaSR:
			GachaSR += add;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_15:
			GachaSR_15 +=  add;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_20:
			GachaSR_20 += add;
			break;
		case (int)GlobalDefine.ItemType.GachaSR_25:
			GachaSR_25 += add;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR:
			GachaSSR += add;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR_10:
			GachaSSR_10 += add;
			break;
		case (int)GlobalDefine.ItemType.GachaSSR_15:
			GachaSSR_15 += add;
			break;
		case (int)GlobalDefine.ItemType.AwakeUnitTicket:
			AwakeUnitTicket += add;
			break;
		case (int)GlobalDefine.ItemType.PilotChip:
			PilotChipTicket += add;
			break;
		case (int)GlobalDefine.ItemType.SSChip:
			SSChip += add;
			break;
		case (int)GlobalDefine.ItemType.CpFragment:
			Cpfragment += add;
			break;
		case (int)GlobalDefine.ItemType.Material_Alpha:
			MaterialAlpha += add;
			break;
		case (int)GlobalDefine.ItemType.Material_Beta:
			MaterialBeta += add;
			break;
		case (int)GlobalDefine.ItemType.Material_Gamma:
			MaterialGamma += add;
			break;
		case (int)GlobalDefine.ItemType.Material_Delta:
			MaterialDelta += add;
			break;
		case (int)GlobalDefine.ItemType.ApRecover10:
			ApRecover10 += add;
			break;
		case (int)GlobalDefine.ItemType.BpRecover1:
			BpRecover1 += add;
			break;
		case (int)GlobalDefine.ItemType.EpRecover5:
			EpRecover5 += add;
			break;
		case (int)GlobalDefine.ItemType.SkipPassPort:
			SkipPassPort += add;
			break;
		case (int)GlobalDefine.ItemType.SpecialChip:
			SpecialChip += add;
			break;
		default:
			// そのほか、オマケチケット、ＭＥＲＡ、限界突破ﾌﾗｸﾞﾒﾝﾄ取得は保存場所が違う
			if(ItemContext.IsOmakeTicket(item_id))
			{
				AddOrNewSSvInventoryList(OmakeTicketList, item_id, add);
			}
			// ItemTypeを使わずにIsEnergyを使っているのは、サーバー定義と合わないため
			if(ItemContext.IsEnergy(item_id))
			{
				AddOrNewSSvInventoryList(EnergyList, item_id, add);
			}
			if(ItemContext.IsLimitBreakFragment(item_id))
			{
				AddOrNewSSvInventoryList(LBFragmentList, item_id, add);
			}
			break;
		}
	}

	/// <summary>
	/// リザルト画面用のアイテム数加算
	/// </summary>
	public void AddPrizeCount(int prize_type, int item_id, int add)
	{
		// Applies a reward by prize type. Card, PilotChip, Parts and ArenaParts prizes add to
		// their held-count fields, the Item prize type adds to ReinforceCardNum, and ItemInventory
		// prizes go through AddItemCount. CP prizes add to the free part through CPFree without
		// raising onUpdateCP. Any other prize type is ignored.
		switch(prize_type)
		{
		case (int)GlobalDefine.PrizeType.Card:
			UnitCardNum += add;
			break;
		case (int)GlobalDefine.PrizeType.Item:
			ReinforceCardNum += add;
			break;
		case (int)GlobalDefine.PrizeType.PilotChip:
			PilotChipNum += add;
			break;
		case (int)GlobalDefine.PrizeType.Parts:
			PartsNum += add;
			break;
		case (int)GlobalDefine.PrizeType.ArenaParts:
			VPartsNum += add;
			break;
		case (int)GlobalDefine.PrizeType.ItemInventory:
			AddItemCount(item_id, add);
			break;
		case (int)GlobalDefine.PrizeType.CP:
			CPFree += add;
			break;
		}
	}

	/// <summary>
	/// Same construction as InitStaminaInfo for BP, but without the clamp on the missing count.
	/// When bp is at or above bp_max the loop adds nothing, yet a nonzero bp_time still adds the
	/// first entry. No BP counterpart of MaxStaminaTime is stored.
	/// </summary>
	private void InitBpInfo(int bp, int bp_max, int bp_time, int bp_time_max)
	{
		//自然回復の時間
		recoveryBpTimeList.Clear ();

		this.responseBp = bp;

		MaxBp = bp_max;

		long now_time = TimeManager.CurrentTime;

		int recovery_remain_time = bp_time_max;
		//回復分
		int bp_recovery_count = bp_max - bp;

		//回復する値が0以上だったら
		if (bp_time != 0) {
			//一番最初を登録して
			recoveryBpTimeList.Add (now_time + bp_time);

			//減らしたオフセットに
			recovery_remain_time = recovery_remain_time - bp_time;

			//回復分を１つ減らす
			bp_recovery_count--;
		}

		//残回復分
		for (int i = 0; i < bp_recovery_count; i++) {
			//次以降の分を保存しておく
			recoveryBpTimeList.Add(now_time + bp_time + ( recovery_remain_time / bp_recovery_count ) * ( i + 1 ) );
		}
	}

	/// <summary>
	/// Same construction as InitBpInfo, applied to the EP timeline.
	/// </summary>
	public void InitEpInfo(int ep, int ep_max, int ep_time, int ep_time_max)
	{
		//自然回復の時間
		recoveryEpTimeList.Clear ();

		this.responseEp = ep;

		MaxEp = ep_max;

		long now_time = TimeManager.CurrentTime;

		// The chained assignment also records ep_time_max as MaxEpTime.
		int recovery_remain_time = MaxEpTime = ep_time_max;
		//回復分
		int ep_recovery_count = ep_max - ep;

		//回復する値が0以上だったら
		if (ep_time != 0) {
			//一番最初を登録して
			recoveryEpTimeList.Add (now_time + ep_time);

			//減らしたオフセットに
			recovery_remain_time = recovery_remain_time - ep_time;

			//回復分を１つ減らす
			ep_recovery_count--;
		}

		//残回復分
		for (int i = 0; i < ep_recovery_count; i++) {
			//次以降の分を保存しておく
			recoveryEpTimeList.Add(now_time + ep_time + ( recovery_remain_time / ep_recovery_count ) * ( i + 1 ) );
		}
	}

	// インベントリアイテムリストへ追加用（アイテムを持っているかどうかのサーバーからの情報元にするようです）
	private void AddSSvInventoryList(List<SSvInventory> list, int item_id, int count)
	{
		// A null list is skipped, so callers may pass an unset list without checking.
		if(list == null) return;

		// GameUserLoginResponseへのアイテムリスト保持は数少ないアイテムは0でも送っているため、登録条件に0かどうか
		if(count > 0)
		{
			list.Add(new SSvInventory(){
				id = item_id,
				num = count,
			});
		}
	}

	// インベントリアイテムリストへ加算登録用（無ければ新たに登録）
	private void AddOrNewSSvInventoryList(List<SSvInventory> list, int item_id, int add)
	{
		if(list == null) return;

		// Matches by id and changes the first match in place; the result may drop to 0 or below,
		// and the entry stays in the list.
		var item = list.Find(t => t.id == item_id);
		if(item != null)
		{
			item.num += add;
		}
		else
		{
			AddSSvInventoryList(list, item_id, add);
		}
	}

	// インベントリアイテムリストへ登録用（無ければ新たに登録）
	private void SetOrNewSSvInventoryList(List<SSvInventory> list, int item_id, int count)
	{
		if(list == null) return;

		// Negative counts are rejected outright and leave any existing entry as it was.
		if(count < 0)
		{
			return;
		}

		var item = list.Find(t => t.id == item_id);
		if(item != null)
		{
			item.num = count;
		}
		else
		{
			AddSSvInventoryList(list, item_id, count);
		}
	}

	/// <summary>
	/// ログイン時などサーバーから値受け取った時のセット
	/// </summary>
	private void SetItemInfo(SSvInventory[] list)
	{
		//クリア
		ClearItemCount();

		// Clearing first means an item missing from the server list ends at 0 rather than keeping
		// its old value. Each entry is added, not assigned, so duplicate ids in the server list
		// are summed.
		if(list != null)
		{
			//数字保持
			foreach (SSvInventory data in list) {
				AddItemCount(data.id, data.num);

				// Items with term_fg above 0 are recorded once per id in TermFlagList, storing the
				// server object itself; IsDeadend later tests that list for the id.
				if(data.term_fg > 0)
				{
					//あるかどうか
					SSvInventory term = TermFlagList.Find(a => a.id == data.id);
					//期限付きフラグアリで登録していなかったら
					if(term == null)
					{
						TermFlagList.Add(data);
					}
				}
			}
		}
	}

	/// <summary>
	/// Finds the chip whose unit_uid equals the card's uniq_id, or null when no chip in the list
	/// has that unit; PilotChipList must already be loaded.
	/// </summary>
	public SSvInventoryPilotChip GetPilotChipBySSvCard(SSvCard card_)
	{
		return this.PilotChipList.Find(t => t.unit_uid == card_.uniq_id);
	}

	/// <summary>
	/// 期限切れの値受け取り
	/// </summary>
	public bool IsDeadend(int item_def)
	{
		//null出ない場合期限きれ
		return TermFlagList.Find(a => a.id == item_def) != null;
	}

	/// <summary>
	/// パイロットチップの更新
	/// </summary>
	/// <param name="chip">装着/脱着した/脱着しているパイロットチップ</param>
	public void UpdatePilotChip(SSvInventoryPilotChip chip)
	{
		// Replaces the first entry with the same u_id by the given object. If none matches, the
		// list is left unchanged and the chip is not added.
		for (int i = 0; i < Inst.PilotChipList.Count; i++)
		{
			if (Inst.PilotChipList[i] != null
				&& Inst.PilotChipList[i].u_id == chip.u_id
				)
			{
				Inst.PilotChipList[i] = chip;
				break;
			}
		}
	}
}

/*
 * Holds the trade lineups for several chip and unit exchange shops, one list per TraderType, and
 * serves the list for whichever type is currently viewed. The constructor fills the five chip
 * lists and their balances from a GameRingResponse. The pilot-parts, SS-chip, awakening-unit and
 * cross-omega lineups arrive later, each through a Request method whose response must be passed to
 * the matching Set*Response method. ItemList picks the current list and passes it through
 * GetFillterList, which uses titleNo to narrow it by title. TradeStart sends an exchange and, on
 * success, deducts the spent currency from UserInfo.Inst and updates the traded item before
 * calling back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitTrader;

namespace CommonTrader
{
	public class ChipTraderModel : CommonTraderModelBase
	{
		/// <summary>
		/// The constructor fills the lists for the five chip types. ssChipList, pilotPartsList,
		/// awakeningUnitList and crossOmegaUnitList stay empty until their Set*Response method
		/// runs.
		/// </summary>
		private List<CommonTraderItem> sChipList = new List<CommonTraderItem>();
		private List<CommonTraderItem> raidChipList = new List<CommonTraderItem>();
		private List<CommonTraderItem> touhaChipList = new List<CommonTraderItem>();
		private List<CommonTraderItem> kourinChipList = new List<CommonTraderItem>();
		private List<CommonTraderItem> specialChipList = new List<CommonTraderItem>();
		private List<CommonTraderItem> ssChipList = new List<CommonTraderItem>();
		private List<CommonTraderItem> pilotPartsList = new List<CommonTraderItem>();
		private List<CommonTraderItem> awakeningUnitList = new List<CommonTraderItem>();
		private List<CommonTraderItem> crossOmegaUnitList = new List<CommonTraderItem>();

		/// <summary>
		/// Selects which list ItemList and GetFillterList work on; only the constructor and
		/// SwitchViewChipType change it.
		/// </summary>
		private TraderType currentViewChipType;
		/// <summary>
		/// An index into the title list of the current view (pilotChipTitleList, or TitleData of
		/// the matching unit model), not a title id; -1 means no title is chosen.
		/// </summary>
		public int titleNo = -1;
		public UnitTrader.UnitTraderDataModel unitTraderDataModel;
		public UnitTrader.UnitTraderDataModel crossOmegaUnitTraderDataModel;

		/// <summary>
		/// SetGamePilotChipResponse builds this with the recommended entry (id 0) first and leaves
		/// it null before then, so ConvTitleIdToTitleNo and the PilotParts filter need that call
		/// first.
		/// </summary>
		public List<UnitTrader.TitleUnitData> pilotChipTitleList;

		/// <summary>
		/// Holds a new-item flag per type. Entries are added with Dictionary.Add, so each type can
		/// be set only once: a second call of the same Set*Response method throws ArgumentException
		/// for a duplicate key.
		/// </summary>
		public Dictionary<TraderType, bool> badgeList = new Dictionary<TraderType, bool>();

		public ChipTraderModel(
			GameRingResponse response,
			TraderType viewChipType = TraderType.SChip )
		{
			currentViewChipType = viewChipType;

			UserInfo.Inst.SChip = response.schip_num;
			UserInfo.Inst.TouhaChip = response.echip_num;
			UserInfo.Inst.RaidChip = response.rchip_num;
			UserInfo.Inst.KourinChip = response.kchip_num;
			UserInfo.Inst.SpecialChip = response.spchip_num;
			// Rings whose type matches none of the five chip product types are dropped.
			foreach ( var ring in response.list ) {
				if ( ring.type == (int)SSCpProductDataType.SChip ) {
					sChipList.Add( new CommonTraderItem( ring ) );
				}
				else if ( ring.type == (int)SSCpProductDataType.KourinChip ) {
					kourinChipList.Add( new CommonTraderItem( ring ) );
				}
				else if ( ring.type == (int)SSCpProductDataType.RaidChip ) {
					raidChipList.Add( new CommonTraderItem( ring ) );
				}
				else if ( ring.type == (int)SSCpProductDataType.TouhaChip ) {
					touhaChipList.Add( new CommonTraderItem( ring ) );
				}
				else if ( ring.type == (int)SSCpProductDataType.SpecialChip ) {
					specialChipList.Add( new CommonTraderItem( ring ) );
				}
			}
			sChipList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			touhaChipList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			kourinChipList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			raidChipList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			ssChipList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			pilotPartsList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			awakeningUnitList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			crossOmegaUnitList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			specialChipList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );

			badgeList.Add( TraderType.SChip, response.schip_is_new > 0 );
			badgeList.Add( TraderType.TouhaChip, response.echip_is_new > 0 );
			badgeList.Add( TraderType.RaidChip, response.rchip_is_new > 0 );
			badgeList.Add( TraderType.KourinChip, response.kchip_is_new > 0 );
			badgeList.Add( TraderType.SpecialChip, response.spchip_is_new > 0 );
		}

		public int SChipListNum
		{
			get { return this.sChipList.Count; }
		}

		public int RaidChipListNum
		{
			get { return this.raidChipList.Count; }
		}

		public int TouhaChipListNum
		{
			get { return this.touhaChipList.Count; }
		}

		public int KourinChipListNum
		{
			get { return this.kourinChipList.Count; }
		}

		public int SpecialChipListNum
		{
			get { return this.specialChipList.Count; }
		}

		public int SSChipListNum
		{
			get { return this.ssChipList.Count; }
		}

		public int pilotPartsListNum
		{
			get { return this.pilotPartsList.Count; }
		}

		public int awakeningUnitListNum
		{
			get { return this.awakeningUnitList.Count; }
		}

		public int crossOmegaUnitListNum
		{
			get { return this.crossOmegaUnitList.Count; }
		}


		/// <summary>
		/// Clears the title filter. A PilotParts view is still narrowed afterwards, to discounted
		/// items, because GetFillterList filters that type even when titleNo is negative.
		/// </summary>
		public void FillterOff()
		{
			this.titleNo = -1;
		}

		/// <summary>
		/// Holds the offers returned by the last awakening-unit trade, with positive times made
		/// absolute in TradeStart; it is reset to null whenever the awakening lineup is reloaded.
		/// </summary>
		public SSvCpProductDataOffer[] Offer
		{
			get;
			private set;
		}

		/// <summary>
		/// Returns the latest StartTime among the raid items, or -1 when the list is empty; for
		/// example, start times 100 and 250 give 250. The touha and kourin versions below work the
		/// same way.
		/// </summary>
		public long SellStartRaidTime
		{
			get
			{
				Int64 limitTime = -1;
				foreach ( var w in this.raidChipList ) {
					if ( w.StartTime > limitTime ) {
						limitTime = w.StartTime;
					}
				}

				return limitTime;
			}
		}

		public long SellStartTouhaTime
		{
			get
			{
				Int64 limitTime = -1;
				foreach ( var w in this.touhaChipList ) {
					if ( w.StartTime > limitTime ) {
						limitTime = w.StartTime;
					}
				}

				return limitTime;
			}
		}

		public long SellStartKourinTime
		{
			get
			{
				Int64 limitTime = -1;
				foreach ( var w in this.kourinChipList ) {
					if ( w.StartTime > limitTime ) {
						limitTime = w.StartTime;
					}
				}

				return limitTime;
			}
		}


		/// <summary>
		/// Returns the list for the current view after title filtering; a TraderType with no list
		/// of its own falls back to the base class itemList.
		/// </summary>
		public override List<CommonTraderItem> ItemList
		{
			get
			{
				switch ( currentViewChipType ) {
					case TraderType.SChip:
						return this.GetFillterList( this.sChipList );
					case TraderType.RaidChip:
						return this.GetFillterList( this.raidChipList );
					case TraderType.TouhaChip:
						return this.GetFillterList( this.touhaChipList );
					case TraderType.KourinChip:
						return this.GetFillterList( this.kourinChipList );
					case TraderType.SpecialChip:
						return this.GetFillterList( this.specialChipList );
					case TraderType.SSChip:
						return this.GetFillterList( this.ssChipList );
					case TraderType.PilotParts:
						return this.GetFillterList( this.pilotPartsList );
					case TraderType.awakeningUnit:
						return this.GetFillterList( this.awakeningUnitList );
					case TraderType.crossOmegaUnit:
						return this.GetFillterList( this.crossOmegaUnitList );
					default:
						return this.itemList;
				}
			}
		}

		/// <summary>
		/// A linear search maps a pilot-chip title id back to its index in pilotChipTitleList, the
		/// form titleNo uses, and gives -1 when the id is not listed; for example, ids [0, 3, 8]
		/// and id 8 give 2.
		/// </summary>
		public int ConvTitleIdToTitleNo( int titleId_ )
		{
			for ( int i = 0; i < this.pilotChipTitleList.Count; i++ ) {
				if ( titleId_ == this.pilotChipTitleList[i].TitelID ) {
					return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Returns orgList_ itself or a new filtered list, leaving orgList_ unchanged. Chip views
		/// always get the whole list back. Unit views keep the items whose base data title equals
		/// the id at titleNo. Pilot parts with titleNo 0 or below keep only discounted items, so
		/// with titleNo -1 the recommended set is shown, not everything.
		/// </summary>
		private List<CommonTraderItem> GetFillterList( List<CommonTraderItem> orgList_ )
		{
			if ( this.titleNo < 0 && this.currentViewChipType != TraderType.PilotParts ) {
				return orgList_;
			}
			List<CommonTraderItem> retList = new List<CommonTraderItem>();
			int titleId = -1;

			if ( currentViewChipType == TraderType.awakeningUnit ) {
				// titleNo must be a valid index into TitleData here; index 0 of TitleData is the
				// entry added by the lineup response.
				titleId = this.unitTraderDataModel.TitleData[this.titleNo].TitelID;
			}
			else if ( currentViewChipType == TraderType.crossOmegaUnit ) {
				titleId = this.crossOmegaUnitTraderDataModel.TitleData[this.titleNo].TitelID;
			}
			else if ( currentViewChipType == TraderType.PilotParts ) {
				// おすすめの時は無視
				if ( this.titleNo > 0 ) {
					titleId = this.pilotChipTitleList[this.titleNo].TitelID;
				}
			}

			// Chip types come back unfiltered even when a titleNo is set, so the title lookup
			// above matters only for the three other types.
			switch ( currentViewChipType ) {
				case TraderType.SChip:
				case TraderType.RaidChip:
				case TraderType.TouhaChip:
				case TraderType.KourinChip:
				case TraderType.SSChip:
				case TraderType.SpecialChip:
					return orgList_;
				default:
					if ( currentViewChipType == TraderType.PilotParts ) {
						foreach ( var w in orgList_ ) {
							if ( this.titleNo > 0 ) {
								// Master data is looked up for each item on every read of
								// ItemList, so filtering costs one lookup per item.
								SSvPilotChipBaseData baseData = DataContext.GetPilotChipBaseData( w.BaseID, false );
								if ( titleId == baseData.title_id ) {
									retList.Add( w );
								}
							}
							else {
								// おすすめ
								if ( w.IsDiscount ) {
									retList.Add( w );
								}
							}
						}
					}
					else if ( currentViewChipType == TraderType.awakeningUnit ) {
						foreach ( var w in orgList_ ) {
							SSvUnitBaseData baseData = DataContext.GetUnitBaseData( w.BaseID, false );
							if ( titleId == baseData.title ) {
								retList.Add( w );
							}
						}
					}
					else if ( currentViewChipType == TraderType.crossOmegaUnit ) {
						foreach ( var w in orgList_ ) {
							SSvUnitBaseData baseData = DataContext.GetUnitBaseData( w.BaseID, false );
							if ( titleId == baseData.title ) {
								retList.Add( w );
							}
						}
					}
					else {
						return orgList_;
					}
					return retList;
			}
		}

		/// <summary>
		/// titleNo is left as it is, so a title index chosen in one view is applied to the next
		/// view's list unless FillterOff is called.
		/// </summary>
		public TraderType SwitchViewChipType( TraderType tType )
		{
			this.currentViewChipType = tType;
			return currentViewChipType;
		}

		/// <summary>
		/// Sends the exchange with the item's server data and changeNum. onFinished is called on
		/// success and on failure; after a failure or an unexpected response type it receives null
		/// items, false and 0.
		/// </summary>
		public override bool TradeStart( CommonTraderItem item, int changeNum, TradeFinishedCallback onFinished )
		{
			var request = GameRingChangeExecRequest.Create( item.ID, item.Data.group_id, item.Data.item_type, item.Data.base_id, item.Data.num, item.Data.cost_num, changeNum );
			return this.Request( request, ( success, response ) => {
				GetItem[] retGetItems = null;
				bool retPilotChip = false;
				int retGgId = 0;
				if ( success ) {
					var res = response as GameRingChangeExecResponse;
					if ( res != null ) {
						// チップ所持数更新
						switch ( item.CostType ) {
							case TraderType.SChip:
								UserInfo.Inst.SChip -= ( item.CostNum * changeNum );
								break;
							case TraderType.KourinChip:
								UserInfo.Inst.KourinChip -= ( item.CostNum * changeNum );
								break;
							case TraderType.RaidChip:
								UserInfo.Inst.RaidChip -= ( item.CostNum * changeNum );
								break;
							case TraderType.TouhaChip:
								UserInfo.Inst.TouhaChip -= ( item.CostNum * changeNum );
								break;
							case TraderType.SSChip:
								UserInfo.Inst.SSChip -= ( item.CostNum * changeNum );
								break;
							case TraderType.PilotParts:
								UserInfo.Inst.PilotChipTicket -= ( item.CostNum * changeNum );
								break;
							case TraderType.awakeningUnit:
								UserInfo.Inst.AwakeUnitTicket -= ( item.CostNum * changeNum );
								break;
							case TraderType.crossOmegaUnit:
								UserInfo.Inst.Gold -= ( item.CostNum * changeNum );
								break;
							case TraderType.SpecialChip:
								UserInfo.Inst.SpecialChip -= item.CostNum * changeNum;
								break;
						}

						// ガチャ報酬の為の情報
						if ( res.get_cards != null ) {
							retGetItems = res.get_cards.Select( card => new GetItem( card ) ).ToArray();
						}
						// True when the server returned at least one pilot-chip card.
						retPilotChip = res.pb_cards != null && res.pb_cards.Length > 0;

						// Local item state is patched by type: counting types lower RemainingCount
						// only when it is above 0, and other types replace the item's data with
						// res.list.
						switch ( item.CostType ) {
							case TraderType.SSChip:
								// 交換したので残数を減らす
								if ( item.RemainingCount > 0 ) {
									item.RemainingCount = item.RemainingCount - changeNum;
								}
								break;
							case TraderType.PilotParts:
								// 交換したので残数を減らす
								if ( item.RemainingCount > 0 ) {
									item.RemainingCount = item.RemainingCount - changeNum;
									// Clamped at zero; for example, 2 left and 3 exchanged gives
									// -1, which is stored as 0.
									if ( item.RemainingCount < 0 ) {
										item.RemainingCount = 0;
									}
								}
								break;
							// One trade takes one CostNum off ItemNum and one off RemainingCount,
							// whatever changeNum is, and then stores the server's offers.
							case TraderType.awakeningUnit:
								// 交換したので残数は１減らす
								item.ItemNum = item.ItemNum - item.CostNum;
								if ( item.RemainingCount > 0 ) {
									item.RemainingCount = item.RemainingCount - 1;
								}
								this.Offer = res.offer;
								long ctime = TimeManager.CurrentTime;
								if ( this.Offer != null ) {
									for ( int ampI = 0; ampI < this.Offer.Length; ampI++ ) {
										// Positive times are offsets that become absolute when
										// TimeManager.CurrentTime is added; for example, 3600 at
										// time 1000 becomes 4600. Times of zero or below are kept
										// as they are.
										if ( this.Offer[ampI].time > 0 ) {
											this.Offer[ampI].time += ctime;
										}
									}
								}
								break;
							case TraderType.crossOmegaUnit:
								// アイテム所持数更新
								item.ItemNum = item.ItemNum - item.CostNum;
								// 交換したので残数は１減らす
								if ( item.RemainingCount > 0 ) {
									item.RemainingCount = item.RemainingCount - 1;
								}
								break;
							default:
								item.OverrideServerData( ServerCommonData.CreateFromSSvRingList( res.list ) );
								break;
						}
						// Passed to the caller along with the items; stays 0 when the request
						// fails.
						retGgId = res.gg_id;
					}
				}
				if ( onFinished != null ) {
					onFinished( success, retGetItems, retPilotChip, item, retGgId );
				}
			}, true );
		}

		/// <summary>
		/// Fetches the pilot-chip lineup; the response goes to SetGamePilotChipResponse.
		/// </summary>
		public bool RequestGamePilotChip( Action<bool, ServerWebResponse> callback_ )
		{
			var request = GamePilotChipRequest.Create();
			return this.Request( request, callback_ );
		}

		/// <summary>
		/// Casts without a null check, so res_ must be a GamePilotChipResponse. Items are appended
		/// to pilotPartsList, and each distinct title_id in their base data adds one TitleUnitData
		/// after the recommended entry.
		/// </summary>
		public void SetGamePilotChipResponse( ServerWebResponse res_ )
		{
			var response = res_ as GamePilotChipResponse;
			UserInfo.Inst.PilotChipTicket = response.ticket_num;
			this.pilotChipTitleList = new List<TitleUnitData>();
			TitleUnitData saisin = new TitleUnitData();
			saisin.TitelID = 0;
			saisin.TitleName = "おすすめ";
			saisin.UnitList = new List<UnitTrader.UnitData>();
			this.pilotChipTitleList.Add( saisin );

			foreach ( var ring in response.list ) {
				this.pilotPartsList.Add( new CommonTraderItem( ring ) );
				SSvPilotChipBaseData baseData = DataContext.GetPilotChipBaseData( ring.base_id, false );
				// Title作成
				var q = this.pilotChipTitleList.Find( x => x.TitelID == baseData.title_id );
				if ( q == null ) {
					TitleUnitData title = new TitleUnitData( baseData.title_id );
					this.pilotChipTitleList.Add( title );
				}
			}
			// Orders titles by ascending id, which keeps the recommended entry (id 0) at index 0
			// as long as the other ids are positive; titleNo indexes this order.
			this.pilotChipTitleList.Sort( ( a, b ) => a.TitelID - b.TitelID );

			this.pilotPartsList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			badgeList.Add( TraderType.PilotParts, response.is_new > 0 );
		}

		public bool RequestGameChipChangeSpecialUnitLineup( Action<bool, ServerWebResponse> callback_ )
		{
			var request = GameChipChangeSpecialUnitLineupRequest.Create();
			return this.Request( request, callback_ );
		}

		/// <summary>
		/// Records the SS-chip balance and appends the SS-chip lineup, sorted by SortNo.
		/// </summary>
		public void SetGameChipChangeSpecialUnitLineupResponse( ServerWebResponse res_ )
		{
			var response = res_ as GameChipChangeSpecialUnitLineupResponse;
			UserInfo.Inst.SSChip = response.chip_num;
			foreach ( var chipData in response.card_list ) {
				this.ssChipList.Add( new CommonTraderItem( chipData ) );
			}

			this.ssChipList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			badgeList.Add( TraderType.SSChip, response.is_new > 0 );
		}

		public bool RequestGameTicketAwakeUnitLineup( Action<bool, ServerWebResponse> callback_ )
		{
			var request = GameTicketAwakeUnitLineupRequest.Create();
			return this.Request( request, callback_ );
		}

		/// <summary>
		/// Builds the awakening unit trader model and prepends an "all" entry with id 0 to its
		/// TitleData, so titleNo 0 selects that entry and the model's own titles start at index 1.
		/// </summary>
		public void SetGameTicketAwakeUnitLineupResponse( ServerWebResponse res_ )
		{
			var response = res_ as GameTicketAwakeUnitLineupResponse;

			unitTraderDataModel = new UnitTrader.UnitTraderDataModel( UnitTrader.TraderMode.Evolve, response.now, response.ticket_num, 33 );
			unitTraderDataModel.SetEvolveUnitData( response.card_list );

			var titles = new List<TitleUnitData>();
			TitleUnitData saisin = new TitleUnitData();
			saisin.TitelID = 0;
			saisin.TitleName = "すべて";
			saisin.UnitList = new List<UnitTrader.UnitData>();
			titles.Add( saisin );
			titles.AddRange( unitTraderDataModel.TitleData );
			unitTraderDataModel.TitleData = titles.ToArray();

			this.Offer = null;
			UserInfo.Inst.AwakeUnitTicket = response.ticket_num;
			foreach ( var ring in response.card_list ) {
				this.awakeningUnitList.Add( new CommonTraderItem( ring ) );
			}

			this.awakeningUnitList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			badgeList.Add( TraderType.awakeningUnit, response.is_new > 0 );
		}

		public bool RequestGameCrossOmegaUnitLineup( Action<bool, ServerWebResponse> callback_ )
		{
			var request = GameCrossomegaUnitLineupRequest.Create();
			return this.Request( request, callback_ );
		}

		/// <summary>
		/// Follows the same steps as the awakening lineup, but for cross-omega units, with the Gold
		/// balance taken from gold_num.
		/// </summary>
		public void SetGameCrossOmegaUnitLineupResponse( ServerWebResponse res_ )
		{
			var response = res_ as GameCrossomegaUnitLineupResponse;

			crossOmegaUnitTraderDataModel = new UnitTrader.UnitTraderDataModel( UnitTrader.TraderMode.CrossOmega, response.now, response.gold_num, 10 );
			crossOmegaUnitTraderDataModel.SetCrossOmegaUnitData( response.card_list );

			var titles = new List<TitleUnitData>();
			TitleUnitData saisin = new TitleUnitData();
			saisin.TitelID = 0;
			saisin.TitleName = "すべて";
			saisin.UnitList = new List<UnitTrader.UnitData>();
			titles.Add( saisin );
			titles.AddRange( crossOmegaUnitTraderDataModel.TitleData );
			crossOmegaUnitTraderDataModel.TitleData = titles.ToArray();

			UserInfo.Inst.Gold = response.gold_num;
			foreach ( var ring in response.card_list ) {
				this.crossOmegaUnitList.Add( new CommonTraderItem( ring ) );
			}

			this.crossOmegaUnitList.Sort( ( l, r ) => l.SortNo.CompareTo( r.SortNo ) );
			badgeList.Add( TraderType.crossOmegaUnit, response.is_new > 0 );
		}



		/// <summary>
		/// Maps the view type to the request's numeric type; for example, RaidChip sends 7, and any
		/// type not listed, such as awakeningUnit, sends 12.
		/// </summary>
		public bool RequestGameChipChangeView( TraderType type_, Action<bool, ServerWebResponse> callback_ )
		{
			int type = 12;
			switch ( type_ ) {
				case TraderType.SChip:
					type = 1;
					break;
				case TraderType.RaidChip:
					type = 7;
					break;
				case TraderType.TouhaChip:
					type = 3;
					break;
				case TraderType.KourinChip:
					type = 9;
					break;
				case TraderType.SSChip:
					type = 11;
					break;
				case TraderType.PilotParts:
					type = 5;
					break;
				case TraderType.SpecialChip:
					type = 13;
					break;
				case TraderType.crossOmegaUnit:
					type = 19;
					break;
			}

			var request = GameChipChangeViewRequest.Create( type );
			return this.Request( request, callback_ );
		}
	}
}

/*
 * Turns item, prize and rarity IDs into display text and icon textures for the UI. Item IDs are
 * first sorted by numeric range. GetItemName and GetItemDetial then try a fixed table of
 * localization keys and fall back to item base data from DataContext, giving "???" when nothing is
 * found. GetPrizeName dispatches on prize type to one per-kind name lookup, and each lookup reads
 * base data and substitutes "-" or an empty string for missing values. LoadTexture uses the same
 * prize-type split to choose between an ID-based icon folder and a fixed image file. Every method
 * shown is static and reads no shared fields, so they can be called in any order.
 */
using System;

/// <summary>
/// アイテム情報
/// </summary>
public partial class ItemContext
{
	/// <summary>
	/// おまけチケットのIDか？
	/// </summary>
	/// <param name="item_id">ItemID</param>
	/// <returns>おまけチケットのIDならtrue</returns>
	public static bool IsOmakeTicket( int item_id )
	{
		// Any ID of 10000 or more counts, with no upper bound: 10000 and 250000 are both true,
		// while 9999 is false.
		return ( item_id >= 10000 );
	}

	/// <summary>
	/// エネルギーのIDか？
	/// </summary>
	/// <param name="item_id">ItemID</param>
	/// <returns>エネルギーのIDならtrue</returns>
	public static bool IsEnergy( int item_id )
	{
		// Half-open range from 500 to 599: 500 and 599 are true, and 600 is false because it falls
		// in the IsLimitBreakFragment range instead.
		if ( item_id >= 500 && item_id < 600 )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// リミットブレイクピースか？
	/// </summary>
	/// <param name="item_id">ItemID</param>
	/// <returns>リミットブレイクピースならtrue</returns>
	public static bool IsLimitBreakFragment( int item_id )
	{
		// Half-open range from 600 to 699, directly after the energy range, so no ID satisfies
		// both checks. GetItemName and GetItemDetial do not call this; they test the single
		// LIMIT_BREAK ID instead.
		if ( item_id >= 600 && item_id < 700 )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 名前を取得する (未所持時表示用)。
	/// </summary>
	/// <param name="item_id">Item ID</param>
	/// <returns>名前</returns>
	public static string GetItemName( int item_id )
	{
		// Each listed ID returns its localized fixed string at once, so base data is never
		// consulted for these IDs. To give another item a fixed label, add a case here and, if its
		// detail text should also be fixed, a matching case in GetItemDetial.
		switch ( item_id )
		{
			case DataItemCommon.Id.POTION_S:		return Localization.Get( "ITEM_TYPE_POT_STAMINA" );				// スタミナポーション
			case DataItemCommon.Id.POTION_P:		return Localization.Get( "ITEM_TYPE_POT_POWER" );				// パワーポーション
			case DataItemCommon.Id.EP:				return Localization.Get( "ITEM_TYPE_POT_EP" );					// EPポーション
			case DataItemCommon.Id.POTION_MP:		return Localization.Get( "ITEM_TYPE_POT_MP" );					// MPポーション
			case DataItemCommon.Id.POTION_MP_1000:	return Localization.Get( "ITEM_TYPE_POT_MP_1000" );				// MPポーション(+1000)
			case DataItemCommon.Id.ARENA_MEDAL:		return Localization.Get( "ITEM_TYPE_ARENA_MEDAL" );				// アリーナメダル
			case DataItemCommon.Id.GACHASTONE:		return Localization.Get( "ITEM_TYPE_GASHA_GACHA_PREMIUM" );		// プレミアムガシャガチャチケット
			case DataItemCommon.Id.MATERIAL:		return Localization.Get( "ITEM_TYPE_MAT_MATERIAL" );			// 素材
			case DataItemCommon.Id.GOLD:			return Localization.Get( "ITEM_TYPE_GOLD" );					// ゴールド
			case DataItemCommon.Id.NORMAL_COIN:		return Localization.Get( "ITEM_TYPE_COIN_NORMAL" );				// 通常コイン
			case DataItemCommon.Id.RING:			return Localization.Get( "ITEM_TYPE_RING" );					// リング
			case DataItemCommon.Id.SHINGEKI_PT:		return Localization.Get( "ITEM_TYPE_SHINGEKI_PT" );				// 侵撃PT
			case DataItemCommon.Id.RAID_COIN:		return Localization.Get( "ITEM_TYPE_RAID_COIN" );				// レイドコイン
			case DataItemCommon.Id.EVENT_CHIP:		return Localization.Get( "ITEM_TYPE_CHIP_EVEMT" );				// イベントチップ
			// RAID_CHIP and KOURIN_CHIP have no case in GetItemDetial, so their detail text comes
			// from the base-data fallback there.
			case DataItemCommon.Id.RAID_CHIP:		return Localization.Get( "ITEM_TYPE_CHIP_RAID" );				// レイドチップ
			case DataItemCommon.Id.KOURIN_CHIP:		return Localization.Get( "ITEM_TYPE_CHIP_KOURIN" );				// コウリンチップ
			case DataItemCommon.Id.FEVER_ENERGY:	return Localization.Get( "ITEM_TYPE_FEVER_ENERGY" );			// フィーバーエナジー
			case DataItemCommon.Id.RAID_PT:			return Localization.Get( "ITEM_TYPE_RAID_PT" );					// レイドガチャトークン
			case DataItemCommon.Id.SR_TICKET:		return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR" );			// SRチケット
			case DataItemCommon.Id.SR_15_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR_15" );		// SR(15%)チケット
			case DataItemCommon.Id.SR_20_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR_20" );		// SR(20%)チケット
			case DataItemCommon.Id.SR_25_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR_25" );		// SR(25%)チケット
			case DataItemCommon.Id.SSR_TICKET:		return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SSR" );		// SSRチケット
			case DataItemCommon.Id.SSR_10_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SSR_10" );		// SSR(10%)チケット
			case DataItemCommon.Id.SSR_15_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SSR_15" );		// SSR(15%)チケット
			case DataItemCommon.Id.AWAKE_UNIT_15_TICKET: return Localization.Get( "ITEM_TYPE_AWAKE_UNIT_TICKET" );	// 継承ユニット作成チケット
			case DataItemCommon.Id.PILOT_CHIP_TICKET: return Localization.Get( "ITEM_TYPE_PILOT_CHIP_TICKET" );	// パイロットチップチケット
			case DataItemCommon.Id.SS_CHIP: 		return Localization.Get( "ITEM_TYPE_SS_CHIP" );					// マイルームシーン開放用チップ

			case DataItemCommon.Id.MAT_RANK_01:		return Localization.Get( "ITEM_TYPE_MATERIAL_A" );				// 素材（ランクA）
			case DataItemCommon.Id.MAT_RANK_02:		return Localization.Get( "ITEM_TYPE_MATERIAL_B" );				// 素材（ランクB）
			case DataItemCommon.Id.MAT_RANK_03:		return Localization.Get( "ITEM_TYPE_MATERIAL_C" );				// 素材（ランクC）
			case DataItemCommon.Id.MAT_RANK_04:		return Localization.Get( "ITEM_TYPE_MATERIAL_D" );				// 素材（ランクD）

			case DataItemCommon.Id.AP_POT_10:		return Localization.Get( "ITEM_TYPE_AP_RECOVER_10" );			// ACキット(1ステージ分)
			case DataItemCommon.Id.BP_POT_1:		return Localization.Get( "ITEM_TYPE_BP_RECOVER_1" );			// クロスロードポーション(1ステージ分)
			case DataItemCommon.Id.EP_POT_5:		return Localization.Get( "ITEM_TYPE_EP_RECOVER_5" );			// イージスブースター(1ステージ分)

			case DataItemCommon.Id.SKIP_PASSPORT:	return Localization.Get( "ITEM_TYPE_SKIP_PASSPORT" );			// スキップパスポート

			// TREASURE_CHEST has a fixed name but no case in GetItemDetial, so its detail text is
			// resolved through base data.
			case DataItemCommon.Id.TREASURE_CHEST:	return Localization.Get( "ITEM_TYPE_TREASURE_CHEST" );			// 宝箱
		}

		// おまけチケットならそのまま
		// エネルギー系アイテムならそのまま
		// 限界突破素材ならそのまま
		if ( IsOmakeTicket( item_id ) || IsEnergy( item_id ) || item_id == DataItemCommon.Id.LIMIT_BREAK )
		{
			// Bonus tickets, energy items and the limit-break item are looked up with false as the
			// second argument, and all other IDs pass true. In both branches a null record drops
			// through to "???", while a found record with a null name returns that null.
			SSvItemBaseData item_base_data = DataContext.GetItemBaseData( item_id, false );
			if ( item_base_data != null )
			{
				return item_base_data.name;
			}
		}
		else
		{
			// JSONから引いてくる
			SSvItemBaseData item_base_data = DataContext.GetItemBaseData( item_id, true );
			if ( item_base_data != null )
			{
				return item_base_data.name;
			}
		}
		// Reached for IDs outside the switch whose lookup returned null, so callers see "???"
		// rather than an empty string.
		return "???";
	}

	/// <summary>
	/// 詳細テキストを取得する (未所持時表示用)。
	/// </summary>
	/// <param name="item_id">Item ID</param>
	/// <returns>詳細テキスト</returns>
	public static string GetItemDetial( int item_id )
	{
		// Covers the same IDs as the switch in GetItemName except the few noted there, each mapped
		// to that item's detail key.
		switch ( item_id )
		{
			case DataItemCommon.Id.POTION_S:		return Localization.Get( "ITEM_TYPE_POT_STAMINA_DETAIL" );				// スタミナポーション
			case DataItemCommon.Id.POTION_P:		return Localization.Get( "ITEM_TYPE_POT_POWER_DETAIL" );				// パワーポーション
			case DataItemCommon.Id.EP:				return Localization.Get( "ITEM_TYPE_POT_EP_DETAIL" );					// EPポーション
			case DataItemCommon.Id.POTION_MP:		return Localization.Get( "ITEM_TYPE_POT_MP_DETAIL" );					// MPポーション
			case DataItemCommon.Id.POTION_MP_1000:	return Localization.Get( "ITEM_TYPE_POT_MP_1000_DETAIL" );				// MPポーション(+1000)
			case DataItemCommon.Id.ARENA_MEDAL:		return Localization.Get( "ITEM_TYPE_ARENA_MEDAL_DETAIL" );				// アリーナメダル
			case DataItemCommon.Id.GACHASTONE:		return Localization.Get( "ITEM_TYPE_GASHA_GACHA_PREMIUM_DETIAL" );		// プレミアムガシャガチャチケット
			case DataItemCommon.Id.MATERIAL:		return Localization.Get( "ITEM_TYPE_MAT_MATERIAL_DETAIL" );				// 素材
			case DataItemCommon.Id.GOLD:			return Localization.Get( "ITEM_TYPE_GOLD_DETAIL" );						// ゴールド
			case DataItemCommon.Id.NORMAL_COIN:		return Localization.Get( "ITEM_TYPE_COIN_NORMAL_DETAIL" );				// 通常コイン
			case DataItemCommon.Id.RING:			return Localization.Get( "ITEM_TYPE_RING_DETAIL" );						// リング
			case DataItemCommon.Id.SHINGEKI_PT:		return Localization.Get( "ITEM_TYPE_SHINGEKI_PT_DETAIL" );				// 侵撃PT
			case DataItemCommon.Id.RAID_COIN:		return Localization.Get( "ITEM_TYPE_RAID_COIN_DETAIL" );				// レイドコイン
			case DataItemCommon.Id.EVENT_CHIP:		return Localization.Get( "ITEM_TYPE_CHIP_EVEMT_DETAIL" );				// イベントチップ
			case DataItemCommon.Id.FEVER_ENERGY:	return Localization.Get( "ITEM_TYPE_FEVER_ENERGY_DETAIL" );				// フィーバーエナジー
			case DataItemCommon.Id.RAID_PT:			return Localization.Get( "ITEM_TYPE_RAID_PT_DETAIL" );					// レイドガチャトークン
			case DataItemCommon.Id.SR_TICKET:		return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR_DETIAL" );			// SRチケット
			case DataItemCommon.Id.SR_15_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR_15_DETIAL" );		// SR(15%)チケット
			case DataItemCommon.Id.SR_20_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR_20_DETIAL" );		// SR(20%)チケット
			case DataItemCommon.Id.SR_25_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SR_25_DETIAL" );		// SR(25%)チケット
			case DataItemCommon.Id.SSR_TICKET:		return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SSR_DETIAL" );			// SSRチケット
			case DataItemCommon.Id.SSR_10_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SSR_10_DETIAL" );		// SSR(10%)チケット
			case DataItemCommon.Id.SSR_15_TICKET:	return Localization.Get( "ITEM_TYPE_GACHA_TICKET_SSR_15_DETIAL" );		// SSR(15%)チケット
			case DataItemCommon.Id.AWAKE_UNIT_15_TICKET: return Localization.Get( "ITEM_TYPE_AWAKE_UNIT_TICKET_DETAIL" );	// 継承ユニット作成チケット
			case DataItemCommon.Id.PILOT_CHIP_TICKET: return Localization.Get( "ITEM_TYPE_PILOT_CHIP_TICKET_DETAIL" );	// パイロットチップチケット
			case DataItemCommon.Id.SS_CHIP: 		return Localization.Get( "ITEM_TYPE_SS_CHIP_DETAIL" );					// マイルームシーン開放用チップ

			case DataItemCommon.Id.MAT_RANK_01:		return Localization.Get( "ITEM_TYPE_MATERIAL_A_DETIAL" );				// 素材（ランクA）
			case DataItemCommon.Id.MAT_RANK_02:		return Localization.Get( "ITEM_TYPE_MATERIAL_B_DETIAL" );				// 素材（ランクB）
			case DataItemCommon.Id.MAT_RANK_03:		return Localization.Get( "ITEM_TYPE_MATERIAL_C_DETIAL" );				// 素材（ランクC）
			case DataItemCommon.Id.MAT_RANK_04:		return Localization.Get( "ITEM_TYPE_MATERIAL_D_DETIAL" );				// 素材（ランクD）

			case DataItemCommon.Id.AP_POT_10:		return Localization.Get( "ITEM_TYPE_AP_RECOVER_10_DETAIL" );			// ACキット(1ステージ分)
			case DataItemCommon.Id.BP_POT_1:		return Localization.Get( "ITEM_TYPE_BP_RECOVER_1_DETAIL" );				// クロスロードポーション(1ステージ分)
			case DataItemCommon.Id.EP_POT_5:		return Localization.Get( "ITEM_TYPE_EP_RECOVER_5_DETAIL" );				// イージスブースター(1ステージ分)

			case DataItemCommon.Id.SKIP_PASSPORT:	return Localization.Get( "ITEM_TYPE_SKIP_PASSPORT_DETAIL" );			// スキップパスポート
		}

		// おまけチケットならそのまま
		// エネルギー系アイテムならそのまま
		// 限界突破素材ならそのまま
		if ( IsOmakeTicket( item_id ) || IsEnergy( item_id ) || item_id == DataItemCommon.Id.LIMIT_BREAK )
		{
			// Same split and second argument as GetItemName, but returns the detail field; a found
			// record with a null detail returns null, not "???".
			SSvItemBaseData item_base_data = DataContext.GetItemBaseData( item_id, false );
			if ( item_base_data != null )
			{
				return item_base_data.detail;
			}
		}
		else
		{
			// JSONから引いてくる
			SSvItemBaseData item_base_data = DataContext.GetItemBaseData( item_id, true );
			if ( item_base_data != null )
			{
				return item_base_data.detail;
			}
		}
		return "???";
	}

	/// <summary>
	/// 種別に基づいて名前を取得する。
	/// </summary>
	/// <param name="prize_type">種別</param>
	/// <param name="item_id">ID</param>
	/// <param name="short_flag">パーツ・ポイント表示のカード名非表示フラグ</param>
	/// <returns>名前</returns>
	public static string GetPrizeName( int prize_type, int item_id, bool short_flag = false )
	{
		// Dispatches on prize type to the per-kind lookup. short_flag only reaches the unit
		// branch, where it becomes unit_only. item_id is ignored for POINT, which always shows the
		// same localized label.
		switch ( prize_type )
		{
			case DataItemCommon.PrizeType.UNIT:
				return GetUnitCardName( item_id, short_flag );

			case DataItemCommon.PrizeType.SHIP:
				return GetShipName( item_id );

			case DataItemCommon.PrizeType.SUPPORT:
				return GetSupportName( item_id );

			case DataItemCommon.PrizeType.REINFORCE:
				return GetReinName( item_id );

			case DataItemCommon.PrizeType.PILOT_CHIP:
				return GetPilotChipName( item_id );

			case DataItemCommon.PrizeType.POWERUP:
				return GetPartsName( item_id );

			case DataItemCommon.PrizeType.ITEM:
				return GetItemName( item_id );

			case DataItemCommon.PrizeType.POINT:
				return Localization.Get( "CP" );

			case DataItemCommon.PrizeType.V_PARTS:
				return GetVPartsName( item_id );
		}

		// Unknown prize types give "???". The lookups signal a missing record differently: units,
		// ships, parts and pilot chips give an empty string, while supports, reinforcements and V
		// parts give "-".
		return "???";
	}

	/// <summary>
	/// レア度に応じて名前を取得する。
	/// </summary>
	/// <param name="rarity">レア度</param>
	/// <returns>名前</returns>
	public static string GetRarityName( int rarity )
	{
		switch ( rarity )
		{
			case DataItemCommon.RarityType.C:	return Localization.Get( "UNIT_LIST_CARD_RARITY_C" );
			case DataItemCommon.RarityType.UC:	return Localization.Get( "UNIT_LIST_CARD_RARITY_UC" );
			case DataItemCommon.RarityType.R:	return Localization.Get( "UNIT_LIST_CARD_RARITY_R" );
			case DataItemCommon.RarityType.SR:	return Localization.Get( "UNIT_LIST_CARD_RARITY_SR" );
			case DataItemCommon.RarityType.SSR:	return Localization.Get( "UNIT_LIST_CARD_RARITY_SSR" );
			case DataItemCommon.RarityType.UR:	return Localization.Get( "UNIT_LIST_CARD_RARITY_UR" );
			case DataItemCommon.RarityType.R_P:		return Localization.Get( "UNIT_LIST_CARD_RARITY_R_P" );
			case DataItemCommon.RarityType.R_PP:	return Localization.Get( "UNIT_LIST_CARD_RARITY_R_PP" );
			case DataItemCommon.RarityType.SR_P:	return Localization.Get( "UNIT_LIST_CARD_RARITY_SR_P" );
			case DataItemCommon.RarityType.SR_PP:	return Localization.Get( "UNIT_LIST_CARD_RARITY_SR_PP" );
			// MIN maps to an empty string, so that rarity renders as nothing, while any value not
			// listed falls through to "???".
			case DataItemCommon.RarityType.MIN:		return string.Empty;
			default:
				break;
		}
		return "???";
	}

	/// <summary>
	/// 指定のユニットのカード名を取得する。
	/// </summary>
	/// <param name="unit_id">ユニット ID</param>
	/// <param name="unit_only">ユニット名のみを返すかどうか</param>
	/// <returns>カード名</returns>
	public static string GetUnitCardName( int unit_id, bool unit_only = false )
	{
		// Missing unit data gives an empty string rather than "-". Both later branches return the
		// unit name, since formatting with a single placeholder yields the same text as the plain
		// field.
		SSvUnitBaseData unit_data = DataContext.GetUnitBaseData( unit_id );
		if ( unit_data == null )
		{
			return string.Empty;
		}

		if ( unit_only )
		{
			return unit_data.m_name;
		}

		return string.Format( "{0}", unit_data.m_name );
	}


	/// <summary>
	/// 指定の艦のカード名を取得する。
	/// </summary>
	/// <param name="ship_id">艦 ID</param>
	/// <returns>艦名-艦隊名</returns>
	public static string GetShipName( int ship_id )
	{
		// Builds the captain info through a new BattleData.GetBaseData helper; a null result means
		// the ID is unknown and yields an empty string.
		var get_data = new BattleData.GetBaseData();
		BattleData.CapBaseDataInfo info = get_data.MakeCapInfo( ship_id );
		if ( info == null )
		{
			return string.Empty;
		}

		string ship = info.cap.ship_name;
		if ( string.IsNullOrEmpty( ship ) )
		{
			ship = "-";
		}
		string cap = info.cap.cap_name;
		if ( string.IsNullOrEmpty( cap ) )
		{
			cap = "-";
		}

		// Two lines, the ship name on top and the captain name below, each replaced by "-" when
		// null or empty. For example, a ship with an empty captain name yields that ship name, a
		// newline, then "-".
		return string.Format( "{0}\n{1}", ship, cap );
	}


	/// <summary>
	/// 指定のサポートのカード名を取得する。
	/// </summary>
	/// <param name="support_id">サポート ID</param>
	/// <returns>カード名</returns>
	public static string GetSupportName( int support_id )
	{
		// Unknown support IDs return "-", and so does a record whose name is null or empty.
		SSvSupportBaseData data = DataContext.GetSupportBaseData( support_id );
		if ( data == null )
		{
			return "-";
		}

		string nick = data.nick_name;
		if ( string.IsNullOrEmpty( nick ) )
		{
			nick = "-";
		}
		string name = data.name;
		if ( string.IsNullOrEmpty( name ) )
		{
			name = "-";
		}

		return string.Format( "{0}", name );
	}

	/// <summary>
	/// 指定の艦強化パネルのカード名を取得する
	/// </summary>
	/// <param name="rein_id">艦強化パネル ID</param>
	/// <returns>カード名</returns>
	public static string GetReinName( int rein_id )
	{
		// Returns "-" both for an unknown ID and for a record whose name is null or empty.
		SSvReinforceCardBaseData data = DataContext.GetReinforceCardBaseData( rein_id );
		if ( data == null )
		{
			return "-";
		}

		string name = data.name;
		if ( string.IsNullOrEmpty( name ) )
		{
			name = "-";
		}

		return name;
	}

	/// <summary>
	/// 指定のパーツのカード名を取得する
	/// </summary>
	/// <param name="parts_id">パーツ ID</param>
	/// <returns>カード名</returns>
	public static string GetPartsName( int parts_id )
	{
		// Unlike GetReinName, an unknown ID gives an empty string and only a found record with no
		// name gives "-", so callers can tell the two cases apart.
		SSvPartsBaseData data = DataContext.GetPowerUpBaseData( parts_id );
		if ( data == null )
		{
			return string.Empty;
		}
		string name = data.name;
		if ( string.IsNullOrEmpty( name ) )
		{
			return "-";
		}

		return name;
	}

	/// <summary>
	/// 指定の対人戦用パーツのカード名を取得する。
	/// </summary>
	/// <param name="parts_id">対人戦用パーツ ID</param>
	/// <returns>カード名</returns>
	public static string GetVPartsName( int parts_id )
	{
		// The rarity prefix is one localized mark per rarity level: rarity 3 appends the mark
		// three times, and rarity 0 or less leaves it empty. The format string then receives the
		// prefix, the equip slot name from DataContext and the part name as arguments 0, 1 and 2.
		var vparts = DataContext.GetVPartsBaseData( parts_id );
		if ( vparts != null )
		{
			string rarity = string.Empty;
			for ( int i = 0 ; i < vparts.rarity ; i++ )
			{
				rarity += Localization.Get( "PRESENTBOX_GET_ARENA_PARTS_NAME_RARITY" );
			}
			return string.Format( Localization.Get( "PRESENTBOX_GET_ARENA_PARTS_NAME" ), rarity, DataContext.GetVPartsEquipName( vparts.equip ), vparts.name );	// "{0} 対戦用パーツ [ {1} ] {2}"
		}
		// Unknown V part IDs return "-".
		return "-";
	}

	/// <summary>
	/// 指定パイロットチップのカード名を取得する
	/// </summary>
	/// <param name="pilot_chip_id">パイロットチップ ID</param>
	/// <returns>カード名</returns>
	public static string GetPilotChipName( int pilot_chip_id )
	{
		// Same contract as GetPartsName: an empty string for an unknown chip, and "-" for a chip
		// record with no name.
		SSvPilotChipBaseData data = DataContext.GetPilotChipBaseData( pilot_chip_id );
		if ( data == null )
		{
			return string.Empty;
		}
		string name = data.pilot_chip_name;
		if ( string.IsNullOrEmpty( name ) )
		{
			return "-";
		}

		return name;
	}

	/// <summary>
	/// 素材系アイテムのランクを取得する。
	/// </summary>
	/// <param name="item_id">Item ID</param>
	/// <returns>素材アイテムなら1、素材アイテムでない場合は-1</returns>
	public static int GetMaterialRankNum( int item_id )
	{
		// The four MAT_RANK IDs share one return path.
		switch ( item_id )
		{
			case DataItemCommon.Id.MAT_RANK_01:
			case DataItemCommon.Id.MAT_RANK_02:
			case DataItemCommon.Id.MAT_RANK_03:
			case DataItemCommon.Id.MAT_RANK_04:
				return 1;
		} 
		return -1;
	}

	/// <summary>
	/// 指定のアイテムを何個所持しているかを所持数リストから探し出す
	/// </summary>
	/// <param name="item_id">アイテム ID</param>
	/// <param name="item_list">所持数リスト</param>
	/// <returns>個数</returns>
	public static int GetItemNumFromList( int item_id, SSvInventory[] item_list )
	{
		// A null list counts as owning none, so callers need not check for a missing inventory
		// first.
		if  ( item_list == null )
		{
			return 0;
		}

		// Array.Find stops at the first entry whose id matches, so duplicate entries for one item
		// are not summed. Each element is dereferenced, so the array must not contain nulls.
		SSvInventory data = Array.Find( item_list, ( SSvInventory t ) => { return ( t.id == item_id ); } );
		if ( data == null )
		{
			return 0;
		}

		return data.num;
	}

	/// <summary>
	/// アイテムIDテクスチャをロードする
	/// </summary>
	/// <param name="tex">テクスチャ</param>
	/// <param name="type">プライズタイプ</param>
	/// <param name="id">プライズID</param>
	public static void LoadTexture( UITexture tex, int type, int id )
	{
		// NONE stays in place for any prize type not listed below and is then passed to SetID
		// unchanged.
		TextureUtil.Path texPath = TextureUtil.Path.NONE;
		switch ( type )
		{
			case DataItemCommon.PrizeType.UNIT:
				texPath = TextureUtil.Path.UNIT_ICON;
				break;
			case DataItemCommon.PrizeType.SHIP:
				texPath = TextureUtil.Path.CAPTAIN_ICON;
				break;
			case DataItemCommon.PrizeType.SUPPORT:
				texPath = TextureUtil.Path.SUPPORT_ICON;
				break;
			case DataItemCommon.PrizeType.REINFORCE:
				texPath = TextureUtil.Path.REINFORCE_ICON;
				break;
			case DataItemCommon.PrizeType.PILOT_CHIP:
				texPath = TextureUtil.Path.PILOT_ELEMENT_ICON;
				break;
			case DataItemCommon.PrizeType.ITEM:
				texPath = TextureUtil.Path.ITEM_ICON;
				break;
			// Point, power-up and V-part prizes use fixed image files under OTHER whatever their
			// id is, so they return before the ID-based load.
			case DataItemCommon.PrizeType.POINT:
				TextureLoader.Set( tex, TextureUtil.Path.OTHER, "stone.png" );
				return;
			case DataItemCommon.PrizeType.POWERUP:
				TextureLoader.Set( tex, TextureUtil.Path.OTHER, "parts.png" );
				return;
			case DataItemCommon.PrizeType.V_PARTS:
				TextureLoader.Set( tex, TextureUtil.Path.OTHER, "icon_vparts.png" );
				return;
		}
		// Reached only for the ID-based kinds and for unlisted types; id selects the icon inside
		// the folder chosen above.
		TextureLoader.SetID( tex, texPath, id );
	}
}

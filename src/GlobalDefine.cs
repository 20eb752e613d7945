/// <summary>
/// Kinds shared with the server: item ids, prize kinds, card kinds and how a recovery is paid.
/// Each value is the number the server sends and expects, so it is taken from the server constants
/// in ItemDef and GameDef.
/// </summary>
public static class GlobalDefine
{
	/// <summary>
	/// Item ids of the items that UserInfo keeps in its own counters (ItemDef's ids).
	/// </summary>
	public enum ItemType
	{
		PotStamina = ItemDef.POT_STAMINA,
		PotPower = ItemDef.POT_POWER,
		PotEp = ItemDef.POT_EP,
		ArenaMedal = ItemDef.ARENA_MEDAL,
		GachaPremium = ItemDef.GACHA_PREMIUM,
		MaterialRemodel = ItemDef.MAT_REMODEL,
		Gold = ItemDef.GOLD,
		Dp = ItemDef.COIN_NORMAL,				// フレンドコイン（通常コイン）
		SChip = ItemDef.RING,					// リング（Sチップ）
		RaidBossPt = ItemDef.SHINGEKI_PT,		// 侵撃PT
		RaidCoin = ItemDef.RAID_COIN,
		TouhaChip = ItemDef.CHIP_EVENT,			// イベントチップ
		FeverEnergy = ItemDef.FEVER_ENERGY,
		RaidPt = ItemDef.RAID_PT,
		GachaSR = ItemDef.GACHA_TICKET_SR,
		GachaSR_15 = ItemDef.GACHA_TICKET_SR_15,
		GachaSR_20 = ItemDef.GACHA_TICKET_SR_20,
		GachaSR_25 = ItemDef.GACHA_TICKET_SR_25,
		GachaSSR = ItemDef.GACHA_TICKET_SSR,
		GachaSSR_10 = ItemDef.GACHA_TICKET_SSR_10,
		GachaSSR_15 = ItemDef.GACHA_TICKET_SSR_15,
		AwakeUnitTicket = ItemDef.R_PLUS_CHIP,	// 継承ユニット作成チケット
		PilotChip = ItemDef.PILOT_CHIP,
		SSChip = ItemDef.SS_CHIP,
		CpFragment = ItemDef.CRYSTAL_FRAGMENT,	// 結晶欠片
		RaidChip = ItemDef.CHIP_RAID,
		KourinChip = ItemDef.CHIP_KOURIN,
		SkipPassPort = ItemDef.PASSPORT,
		SpecialChip = ItemDef.SPECIAL_CHIP,
		Material_Alpha = ItemDef.MATERIAL_A,
		Material_Beta = ItemDef.MATERIAL_B,
		Material_Gamma = ItemDef.MATERIAL_C,
		Material_Delta = ItemDef.MATERIAL_D,
		PotMp = ItemDef.POT_MP,
		PotMp1000 = ItemDef.POT_MP_1000,
		ApRecover10 = ItemDef.POT_STAMINA_10,
		BpRecover1 = ItemDef.POT_POWER_1,
		EpRecover5 = ItemDef.POT_EP5,
	}

	/// <summary>
	/// Prize kinds (GameDef.PRIZE_TYPE_*): Card is a unit card, Item a reinforce card, ItemInventory
	/// an item of the inventory.
	/// </summary>
	public enum PrizeType
	{
		Card = GameDef.PRIZE_TYPE_CARD_UNIT,
		Item = GameDef.PRIZE_TYPE_CARD_REINFORCE,
		Parts = GameDef.PRIZE_TYPE_PARTS,
		ItemInventory = GameDef.PRIZE_TYPE_ITEM,
		CP = GameDef.PRIZE_TYPE_CP,
		PilotChip = GameDef.PRIZE_TYPE_PILOT_CHIP,
		ArenaParts = GameDef.PRIZE_TYPE_ARENA_PARTS,
	}

	/// <summary>
	/// SSvCard.type (GameDef.CARD_TYPE_*).
	/// </summary>
	public enum CardType
	{
		UNIT = GameDef.CARD_TYPE_UNIT,
		REINFORCE = GameDef.CARD_TYPE_REINFORCE,
	}

	/// <summary>
	/// How an AP/BP/EP/MP recovery is paid (GameDef.CONSUME_TYPE_*).
	/// </summary>
	public enum RecoverItemConsumeType
	{
		CP = GameDef.CONSUME_TYPE_CP,
		Item = GameDef.CONSUME_TYPE_ITEM,
	}
}

/// <summary>
/// Holds integer IDs for shop catalog items as public constants, grouped by comment headers. There
/// are pot items in the 2000 range, a single 3001 entry, and a run numbered 30001 to 30010. The
/// 300xx IDs are consecutive, but the group headers between them alternate, so an item's number
/// alone does not tell which group it sits in. Several entries share the same full-recovery
/// description while keeping distinct IDs. No logic lives here; other code compares item IDs
/// against these values.
/// </summary>
public class ShopitemCatalogDef {
	///------------------------------------------------
	/// ポット
	///------------------------------------------------
	/// <summary>スタミナポット10ｍｉｎ</summary>
	public const int POT_STAMINA_1		= 2001;
	/// <summary>スタミナポット</summary>
	public const int POT_STAMINA_2		= 2002;

	///------------------------------------------------
	/// ポット
	///------------------------------------------------
	/// <summary>復活定型文5個セット</summary>
	public const int SHOP_STA_POWER_REVIVE_1	= 3001;

	/*-----------------------
		Google Billing
	-----------------------*/
	/// <summary>スタミナ回復（全回復）</summary>
	public const int SHOP_STA_1 = 30001;

	/*-----------------------
		Internal
	-----------------------*/
	/// <summary>復活定型文20個セット</summary>
	public const int SHOP_STA_REVIVE_1 = 30002;

	/*-----------------------
		Google Billing
	-----------------------*/
	/// <summary>復活定型文50個セット</summary>
	public const int SHOP_STA_2 = 30003;
	/// <summary>レイド開催期間直前期間中限定復活定型文100個セット(红灯直前パック)</summary>
	public const int SHOP_RAID_SPECIAL	= 30004;
	/// <summary>レイド開催期間中限定NEXバトル参戦権1枚付き復活定型文100個セット(红灯パック)</summary>
	public const int SHOP_RAID_POWER3_TICKET1 = 30005;
	/// <summary>レイド開催期間中限定NEXバトル参戦権1枚付き復活定型文1000個セット(红灯パック・至高)</summary>
	public const int SHOP_RAID_POWER12	= 30006;
	/// <summary>スタミナ回復（全回復）</summary>
	public const int SHOP_STA3_201409	= 30007;
	/// <summary>スタミナ回復（全回復）+復活定型文20個セット</summary>
	public const int SHOP_STA3_TICKET1_201409 = 30008;
	/// <summary>スタミナ回復（全回復）+復活定型文50個 復活定型文100個セット</summary>
	public const int SHOP_STA10_REVIVE5_201409 = 30009;
	/// <summary>スタミナ回復（全回復）+復活定型文20個 復活定型文100個セット</summary>
	public const int SHOP_STA5_TICKET5_201409 = 30010;
}

/// <summary>
/// Shop item ids sent to or compared against server data; values must stay as they are even when a
/// name reads oddly.
/// </summary>
public class ShopitemDef {
	/// <summary>スタミナ即時回復</summary>
	public const int STAMINA_RECOVER_IMMEDIATE	= 10;

	/// <summary>コンティニュー</summary>
	public const int BATTLE_CONTINUE			= 20;

	/// <summary>上覇ポイント即時回復</summary>
	public const int POWER_RECOVER_IMMEDIATE	= 30;

	/// <summary>他プラットフォームへ引き継ぎ</summary>
	public const int TRANSFER_DIFF_PLATFORM				= 99;

	/// <summary>カード容量拡張</summary>
	public const int CARD_CAPACITY_UP			= 1000;

	/// <summary>パーツ容量拡張</summary>
	public const int PARTS_CAPACITY_UP			= 1001;

	/// <summary>APポットx1</summary>
	public const int SHOP_POT_AP				= 1002;
	/// <summary>
	/// This id and the next carry no summary; they follow 1002 in the 1000 range, and 1005 is
	/// unused between them and 1006.
	/// </summary>
	public const int SHOP_POT_BP				= 1003;
	public const int SHOP_STARTUP				= 1004;

	/// <summary>アリーナ衛星容量拡張</summary>
	public const int ARENA_PARTS_CAPACITY_UP	= 1006;

	/// <summary>APポットx5 2015年9月分</summary>
	public const int SHOP_POT_AP_x5_201509		= 15090001;
	/// <summary>APポットx10 2015年9月分</summary>
	public const int SHOP_POT_AP_x10_201509		= 15090002;
	/// <summary>APポット引き換え券x10 2015年9月分</summary>
	public const int SHOP_AP_x10_TICKET_201509	= 15090003;
	/// <summary>BPポットx5 2015年9月分</summary>
	public const int SHOP_POT_BP_x5				= 15090011;
	/// <summary>BPポットx10 2015年9月分</summary>
	public const int SHOP_POT_BP_x10			= 15090012;
	/// <summary>GetPower+ 2015年9月分</summary>
	public const int SHOP_RAID_SET_01			= 15090013;
	/// <summary>GetPower++ 2015年9月分</summary>
	public const int SHOP_RAID_SET_02			= 15090014;
	/// <summary>フィーバーポットx5 2015年9月分</summary>
	public const int SHOP_POT_FEVER_x5			= 15090021;
	/// <summary>フィーバーポットx10 2015年9月分</summary>
	public const int SHOP_POT_FEVER_x10			= 15090022;
	/// <summary>ドロップ率UP+ 2015年9月分</summary>
	public const int SHOP_TOUHA_SET_01			= 15090023;
	/// <summary>ドロップ率UP++ 2015年9月分</summary>
	public const int SHOP_TOUHA_SET_02			= 15090024;

	/// <summary>APポットx5 2015年10月分</summary>
	public const int SHOP_POT_AP_x5_201510		= 15100001;
	/// <summary>APポットx10 2015年10月分</summary>
	public const int SHOP_POT_AP_x10_201510		= 15100002;
	/// <summary>APポット引き換え券x10 2015年10月分</summary>
	public const int SHOP_AP_x10_TICKET_201510	= 15100003;
	/// <summary>APポットx5 2015年11月分</summary>
	public const int SHOP_POT_AP_x5_201511		= 15110001;
	/// <summary>APポットx10 2015年11月分</summary>
	public const int SHOP_POT_AP_x10_201511		= 15110002;
	/// <summary>APポット引き換え券x10 2015年11月分</summary>
	public const int SHOP_AP_x10_TICKET_201511	= 15110003;
	/// <summary>APポットx5 2015年12月分</summary>
	public const int SHOP_POT_AP_x5_201512		= 15120001;
	/// <summary>APポットx10 2015年12月分</summary>
	public const int SHOP_POT_AP_x10_201512		= 15120002;
	/// <summary>APポット引き換え券x10 2015年12月分</summary>
	public const int SHOP_AP_x10_TICKET_201512	= 15120003;
	/// <summary>APポットx5 2016年1月分</summary>
	public const int SHOP_POT_AP_x5_201601		= 16010001;
	/// <summary>APポットx10 2016年1月分</summary>
	public const int SHOP_POT_AP_x10_201601		= 16020002;
	/// <summary>APポット引き換え券x10 2016年1月分</summary>
	public const int SHOP_AP_x10_TICKET_201601	= 16030003;

}

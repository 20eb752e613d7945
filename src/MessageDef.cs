/// <summary>
/// Holds only int constants in value bands: PRESENT and GACHA names in 1000 to 1203, CP_SHOP at
/// 2000 to 2001, and PUSH at 3000 to 3004.
/// </summary>
public class MessageDef
{
	public const int PRESENT_CARD_OVER = 1000;

	public const int GACHA_LIMIT_TIMES = 1101;

	public const int GACHA_LIMIT_TIMES_OVER = 1102;

	public const int GACHA_HOUR_COUNT_LIMIT = 1201;

	public const int GACHA_DISCOUNT_DAILY_2 = 1202;

	public const int GACHA_DISCOUNT_FIRSTTIME_2 = 1203;

	/// <summary>
	/// These 1011 to 1019 values follow 1201 to 1203 in the source, so line order does not track
	/// numeric order.
	/// </summary>
	public const int PRESENT_CAMPAIGN_NORMAL_REWARD = 1011;

	public const int PRESENT_CAMPAIGN_PREPARE_REWARD = 1012;

	public const int PRESENT_CAMPAIGN_INVITE_REWARD = 1013;

	public const int PRESENT_CAMPAIGN_INVITED_REWARD = 1014;

	public const int PRESENT_CAMPAIGN_PREPARE_GACHA = 1019;

	public const int CP_SHOP_FIRST_TIME_ONLY = 2000;

	public const int CP_SHOP_FIRST_TIME_ONLY_OMAKE = 2001;

	public const int PUSH_AP_FULL_RECOVER = 3000;

	public const int PUSH_BP_FULL_RECOVER = 3001;

	public const int PUSH_RAID_CALL = 3002;

	public const int PUSH_COMBACK_3 = 3003;

	public const int PUSH_COMBACK_7 = 3004;
}

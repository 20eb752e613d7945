/// <summary>ガシャ情報定義/// </summary>
public class GachaDef
{
	////////////////////////////
	// チケット情報
	////////////////////////////
	//! 無料ガシャチケット情報 ID
	public const int FREE = 1000001;
	//! 無料ガシャ10連チケット情報 ID
	public const int FREE_10REN = 1000010;

	//! 初回ガシャ チケット情報 ID
	public const int TUTORIAL = 2000000;

	//! 通常ガシャ01チケット情報 ID
	public const int BASE_01 = 2000001;
	//! 10連
	public const int BASE_01_10REN = 2000002;
	//! 通常ガシャ01 チケット情報 ID
	public const int BASE_01_TICKET = 2000003;
	//! チケット SR以上確定１００％
	public const int BASE_01_TICKET_SR100 = 2000004;
	//! チケット SR以上確定１５％
	public const int BASE_01_TICKET_SR15 = 2000005;
	//! チケット SR以上確定２０％
	public const int BASE_01_TICKET_SR20 = 2000006;
	//! チケット SR以上確定２５％
	public const int BASE_01_TICKET_SR25 = 2000007;
	//! チケット SR以上確定１００％ SSR10
	public const int BASE_01_TICKET_SSR100 = 2000008;
	//! チケット SR以上確定１？ SSR10
	public const int BASE_01_TICKET_SSR10 = 2000009;
	//! チケット SR以上確定１５？ SSR10
	public const int BASE_01_TICKET_SSR15 = 2000010;

	//! 通常ガシャ02 チケット情報 ID
	public const int BASE_02 = 2000101;
	//! 10連
	public const int BASE_02_10REN = 2000102;
	//! 通常ガシャ02 チケット情報 ID
	public const int BASE_02_TICKET = 2000103;
	//! チケット SR以上確定１００％
	public const int BASE_02_TICKET_SR100 = 2000104;
	//! チケット SR以上確定１５％
	public const int BASE_02_TICKET_SR15 = 2000105;
	//! チケット SR以上確定２０％
	public const int BASE_02_TICKET_SR20 = 2000106;
	//! チケット SR以上確定２５％
	public const int BASE_02_TICKET_SR25 = 2000107;
	//! チケット SR以上確定１００％ SSR10
	public const int BASE_02_TICKET_SSR100 = 2000108;
	//! チケット SR以上確定１？ SSR10
	public const int BASE_02_TICKET_SSR10 = 2000109;
	//! チケット SR以上確定１５？ SSR10
	public const int BASE_02_TICKET_SSR15 = 2000110;

	//! 通常ガシャ03 チケット情報 ID
	public const int BASE_03 = 2000201;
	//! 10連
	public const int BASE_03_10REN = 2000202;
	//! 通常ガシャ03 チケット情報 ID
	public const int BASE_03_TICKET = 2000203;
	//! チケット SR以上確定１００％
	public const int BASE_03_TICKET_SR100 = 2000204;
	//! チケット SR以上確定１５％
	public const int BASE_03_TICKET_SR15 = 2000205;
	//! チケット SR以上確定２０％
	public const int BASE_03_TICKET_SR20 = 2000206;
	//! チケット SR以上確定２５％
	public const int BASE_03_TICKET_SR25 = 2000207;
	//! チケット SR以上確定１００％ SSR10
	public const int BASE_03_TICKET_SSR100 = 2000208;
	//! チケット SR以上確定１？ SSR10
	public const int BASE_03_TICKET_SSR10 = 2000209;
	//! チケット SR以上確定１５？ SSR10
	public const int BASE_03_TICKET_SSR15 = 2000210;

	//! 通常ガシャ04 チケット情報 ID
	public const int BASE_04 = 2000301;
	//! 10連
	public const int BASE_04_10REN = 2000302;
	//! 通常ガシャ04 チケット情報 ID
	public const int BASE_04_TICKET = 2000303;
	//! チケット SR以上確定１００％
	public const int BASE_04_TICKET_SR100 = 2000304;
	//! チケット SR以上確定１５％
	public const int BASE_04_TICKET_SR15 = 2000305;
	//! チケット SR以上確定２０％
	public const int BASE_04_TICKET_SR20 = 2000306;
	//! チケット SR以上確定２５％
	public const int BASE_04_TICKET_SR25 = 2000307;
	//! チケット SR以上確定１００％ SSR10
	public const int BASE_04_TICKET_SSR100 = 2000308;
	//! チケット SR以上確定１？ SSR10
	public const int BASE_04_TICKET_SSR10 = 2000309;
	//! チケット SR以上確定１５？ SSR10
	public const int BASE_04_TICKET_SSR15 = 2000310;

	//! キャンペーン update＝18.06 1週間ごと対象
	public const int CAMPAIGN_RELEASE = 3000001; 	//! 1
	/// <summary>
	/// The campaign and event ID ranges use a leading digit: 1 for free, 2 for base, 3 for campaign
	/// and 4 for event. Base gachas step by 100: BASE_n = 2000001 + (n - 1) * 100, with the last
	/// two digits giving the draw kind. For example, BASE_03_TICKET_SR20 is 2000206.
	/// </summary>
	public const int CAMPAIGN_RELEASE_10REN = 3000002;	//! 10。

	/// <summary>
	/// Within a campaign gacha, x01 is the single draw and x02 is its 10-draw. Each campaign takes
	/// its own hundred block.
	/// </summary>
	public const int CAMPAIGN_FES_1 = 3000201;	//! 1
	//! 10連
	public const int CAMPAIGN_FES_1_10REN = 3000202;
	public const int CAMPAIGN_FES_2 = 3000301;	//! 1
	//! 10連
	public const int CAMPAIGN_FES_2_10REN = 3000302;

	/// <summary>
	/// The pickup IDs follow the same x01 single / x02 10-draw pairing.
	/// </summary>
	public const int CAMPAIGN_PICKUP_1 = 3000401;	//! 1
	//! 10連
	public const int CAMPAIGN_PICKUP_1_10REN = 3000402;
	/// <summary>
	/// The next pickup uses the next hundred block, 3000501.
	/// </summary>
	public const int CAMPAIGN_PICKUP_2 = 3000501;
	//! 10連
	public const int CAMPAIGN_PICKUP_2_10REN = 3000502;

	//! update=18.12 明星発掘ガシャ
	public const int EVENT_RAID_1 = 4000101;
	//! 10連
	public const int EVENT_RAID_10REN = 4000102;
}

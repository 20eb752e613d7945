/// <summary>
/// Holds compile-time integer IDs, grouped into blocks by name prefix, and next to most IDs a
/// paired constant with the same name plus a _NUM suffix. The class has no methods, fields or
/// state, so callers simply read the values. Because these are C# const fields, the compiler copies
/// their values into each calling assembly, and a changed value only reaches code that is rebuilt.
/// In most blocks an ID's leading digits mark its block and category and its trailing digits give
/// an index or a number taken from the name. No two ID values in the class are equal, and that
/// holds across blocks too.
/// </summary>
public class PrizepackDef
{
	/// <summary>
	/// TUTORIAL_CLEAR (1) and DAILY_LOGIN_BONUS (1000) stand alone at the bottom of the range.
	/// Every other ID here has five to seven digits, so these two cannot overlap any block below.
	/// </summary>
	public const int TUTORIAL_CLEAR = 1;
	/// <summary>
	/// An ID and its _NUM are paired only by spelling and by sitting next to each other. Nothing in
	/// the class ties them together, so a rename or new entry must keep both names in step, as with
	/// TUTORIAL_CLEAR and TUTORIAL_CLEAR_NUM.
	/// </summary>
	public const int TUTORIAL_CLEAR_NUM = 1;
	public const int DAILY_LOGIN_BONUS = 1000;
	public const int DAILY_LOGIN_BONUS_NUM = 1;
	/// <summary>
	/// The five-digit blocks are kept apart by their leading digit: 4 for NOAH_REWARD, 5 for
	/// ATOM_CAMPAIGN, 6 for ATOM_INVITE and ATOM_INVITED, and 8 for CP_SHOP_PRIZE. Each entry sits
	/// at its block base plus its trailing number, so NOAH_REWARD_1 is 40000 + 1.
	/// </summary>
	public const int NOAH_REWARD_1 = 40001;
	public const int NOAH_REWARD_1_NUM = 1;
	/// <summary>
	/// ATOM_CAMPAIGN_n is 50000 + n, so ATOM_CAMPAIGN_3 is 50003. The _NUM values in this block run
	/// 2, 1, 2, 1, 1, 1, which shows that a block does not share one _NUM value.
	/// </summary>
	public const int ATOM_CAMPAIGN_1 = 50001;
	public const int ATOM_CAMPAIGN_1_NUM = 2;
	public const int ATOM_CAMPAIGN_2 = 50002;
	public const int ATOM_CAMPAIGN_2_NUM = 1;
	public const int ATOM_CAMPAIGN_3 = 50003;
	public const int ATOM_CAMPAIGN_3_NUM = 2;
	public const int ATOM_CAMPAIGN_4 = 50004;
	public const int ATOM_CAMPAIGN_4_NUM = 1;
	public const int ATOM_CAMPAIGN_5 = 50005;
	public const int ATOM_CAMPAIGN_5_NUM = 1;
	public const int ATOM_CAMPAIGN_6 = 50006;
	public const int ATOM_CAMPAIGN_6_NUM = 1;
	/// <summary>
	/// ATOM_INVITE_n is 60000 + n, from 60001 up to ATOM_INVITE_10 at 60010. Only ATOM_INVITE_10
	/// has a _NUM of 2; the other nine have 1.
	/// </summary>
	public const int ATOM_INVITE_1 = 60001;
	public const int ATOM_INVITE_1_NUM = 1;
	public const int ATOM_INVITE_2 = 60002;
	public const int ATOM_INVITE_2_NUM = 1;
	public const int ATOM_INVITE_3 = 60003;
	public const int ATOM_INVITE_3_NUM = 1;
	public const int ATOM_INVITE_4 = 60004;
	public const int ATOM_INVITE_4_NUM = 1;
	public const int ATOM_INVITE_5 = 60005;
	public const int ATOM_INVITE_5_NUM = 1;
	public const int ATOM_INVITE_6 = 60006;
	public const int ATOM_INVITE_6_NUM = 1;
	public const int ATOM_INVITE_7 = 60007;
	public const int ATOM_INVITE_7_NUM = 1;
	public const int ATOM_INVITE_8 = 60008;
	public const int ATOM_INVITE_8_NUM = 1;
	public const int ATOM_INVITE_9 = 60009;
	public const int ATOM_INVITE_9_NUM = 1;
	public const int ATOM_INVITE_10 = 60010;
	public const int ATOM_INVITE_10_NUM = 2;
	/// <summary>
	/// ATOM_INVITED takes the next free value, 60011, right after ATOM_INVITE_10. A new invite
	/// entry numbered 11 would therefore get the same value as this constant.
	/// </summary>
	public const int ATOM_INVITED = 60011;
	public const int ATOM_INVITED_NUM = 1;
	/// <summary>
	/// CP_SHOP_PRIZE_n is 80000 + n, from 1 to 7 with no gaps, and each has a _NUM of 1.
	/// </summary>
	public const int CP_SHOP_PRIZE_1 = 80001;
	public const int CP_SHOP_PRIZE_1_NUM = 1;
	public const int CP_SHOP_PRIZE_2 = 80002;
	public const int CP_SHOP_PRIZE_2_NUM = 1;
	public const int CP_SHOP_PRIZE_3 = 80003;
	public const int CP_SHOP_PRIZE_3_NUM = 1;
	public const int CP_SHOP_PRIZE_4 = 80004;
	public const int CP_SHOP_PRIZE_4_NUM = 1;
	public const int CP_SHOP_PRIZE_5 = 80005;
	public const int CP_SHOP_PRIZE_5_NUM = 1;
	public const int CP_SHOP_PRIZE_6 = 80006;
	public const int CP_SHOP_PRIZE_6_NUM = 1;
	public const int CP_SHOP_PRIZE_7 = 80007;
	public const int CP_SHOP_PRIZE_7_NUM = 1;
	/// <summary>
	/// Login IDs are six digits laid out as 2, a two-digit category, and a two-digit index. For
	/// example, LOGIN_POT_AP10 = 200202 reads as 2 | 02 | 02, the second entry in category 02. The
	/// categories used run from 01 to 16, and 04 is not used. The MISSION block below reuses the
	/// same category numbers.
	/// </summary>
	public const int LOGIN_CP_x1 = 200101;
	public const int LOGIN_CP_x1_NUM = 1;
	public const int LOGIN_POT_AP_FULL = 200201;
	public const int LOGIN_POT_AP_FULL_NUM = 1;
	public const int LOGIN_POT_AP10 = 200202;
	public const int LOGIN_POT_AP10_NUM = 1;
	/// <summary>
	/// Category 03 holds two entries, BP_FULL at index 01 and BP1 at index 02. This mirrors the AP
	/// pair in category 02: the FULL entry always takes index 01.
	/// </summary>
	public const int LOGIN_POT_BP_FULL = 200301;
	public const int LOGIN_POT_BP_FULL_NUM = 1;
	public const int LOGIN_POT_BP1 = 200302;
	public const int LOGIN_POT_BP1_NUM = 1;
	public const int LOGIN_FEVER_ENERGY = 200501;
	public const int LOGIN_FEVER_ENERGY_NUM = 1;
	public const int LOGIN_GACHA_PREMIUM = 200601;
	public const int LOGIN_GACHA_PREMIUM_NUM = 1;
	/// <summary>
	/// In the gacha ticket categories, 07 for SR and 08 for SSR, the index counts up from 01 and
	/// ignores the number in the name. LOGIN_GACHA_TICKET_SR_20 is 200703 (index 03), not anything
	/// built from 20, and the unsuffixed ticket always takes index 01.
	/// </summary>
	public const int LOGIN_GACHA_TICKET_SR = 200701;
	public const int LOGIN_GACHA_TICKET_SR_NUM = 1;
	public const int LOGIN_GACHA_TICKET_SR_15 = 200702;
	public const int LOGIN_GACHA_TICKET_SR_15_NUM = 1;
	public const int LOGIN_GACHA_TICKET_SR_20 = 200703;
	public const int LOGIN_GACHA_TICKET_SR_20_NUM = 1;
	public const int LOGIN_GACHA_TICKET_SR_25 = 200704;
	public const int LOGIN_GACHA_TICKET_SR_25_NUM = 1;
	public const int LOGIN_GACHA_TICKET_SSR = 200801;
	public const int LOGIN_GACHA_TICKET_SSR_NUM = 1;
	public const int LOGIN_GACHA_TICKET_SSR_10 = 200802;
	public const int LOGIN_GACHA_TICKET_SSR_10_NUM = 1;
	public const int LOGIN_GACHA_TICKET_SSR_15 = 200803;
	public const int LOGIN_GACHA_TICKET_SSR_15_NUM = 1;
	/// <summary>
	/// Categories 09, 10 and 11 (EXP_ATK, EXP_SHT, EXP_DEF) and category 12 (FINISHER) each list C,
	/// UC, R, SR and SSR at indexes 01 to 05 in that order. For example, LOGIN_EXP_SHT_SR = 201004
	/// reads as category 10, index 04.
	/// </summary>
	public const int LOGIN_EXP_ATK_C = 200901;
	public const int LOGIN_EXP_ATK_C_NUM = 1;
	public const int LOGIN_EXP_ATK_UC = 200902;
	public const int LOGIN_EXP_ATK_UC_NUM = 1;
	public const int LOGIN_EXP_ATK_R = 200903;
	public const int LOGIN_EXP_ATK_R_NUM = 1;
	public const int LOGIN_EXP_ATK_SR = 200904;
	public const int LOGIN_EXP_ATK_SR_NUM = 1;
	public const int LOGIN_EXP_ATK_SSR = 200905;
	public const int LOGIN_EXP_ATK_SSR_NUM = 1;
	public const int LOGIN_EXP_SHT_C = 201001;
	public const int LOGIN_EXP_SHT_C_NUM = 1;
	public const int LOGIN_EXP_SHT_UC = 201002;
	public const int LOGIN_EXP_SHT_UC_NUM = 1;
	public const int LOGIN_EXP_SHT_R = 201003;
	public const int LOGIN_EXP_SHT_R_NUM = 1;
	public const int LOGIN_EXP_SHT_SR = 201004;
	public const int LOGIN_EXP_SHT_SR_NUM = 1;
	public const int LOGIN_EXP_SHT_SSR = 201005;
	public const int LOGIN_EXP_SHT_SSR_NUM = 1;
	public const int LOGIN_EXP_DEF_C = 201101;
	public const int LOGIN_EXP_DEF_C_NUM = 1;
	public const int LOGIN_EXP_DEF_UC = 201102;
	public const int LOGIN_EXP_DEF_UC_NUM = 1;
	public const int LOGIN_EXP_DEF_R = 201103;
	public const int LOGIN_EXP_DEF_R_NUM = 1;
	public const int LOGIN_EXP_DEF_SR = 201104;
	public const int LOGIN_EXP_DEF_SR_NUM = 1;
	public const int LOGIN_EXP_DEF_SSR = 201105;
	public const int LOGIN_EXP_DEF_SSR_NUM = 1;
	public const int LOGIN_FINISHER_C = 201201;
	public const int LOGIN_FINISHER_C_NUM = 1;
	public const int LOGIN_FINISHER_UC = 201202;
	public const int LOGIN_FINISHER_UC_NUM = 1;
	public const int LOGIN_FINISHER_R = 201203;
	public const int LOGIN_FINISHER_R_NUM = 1;
	public const int LOGIN_FINISHER_SR = 201204;
	public const int LOGIN_FINISHER_SR_NUM = 1;
	public const int LOGIN_FINISHER_SSR = 201205;
	public const int LOGIN_FINISHER_SSR_NUM = 1;
	/// <summary>
	/// The x-amount in these names is not encoded in the ID or in _NUM. LOGIN_GOLD_x2000 is 201403
	/// (category 14, index 03), and its _NUM is 1, as it is for every amount in the gold, friend
	/// coin (15) and remodel material (16) categories.
	/// </summary>
	public const int LOGIN_RING_x1 = 201301;
	public const int LOGIN_RING_x1_NUM = 1;
	public const int LOGIN_GOLD_x500 = 201401;
	public const int LOGIN_GOLD_x500_NUM = 1;
	public const int LOGIN_GOLD_x1000 = 201402;
	public const int LOGIN_GOLD_x1000_NUM = 1;
	public const int LOGIN_GOLD_x2000 = 201403;
	public const int LOGIN_GOLD_x2000_NUM = 1;
	public const int LOGIN_FRIEND_COIN_x200 = 201501;
	public const int LOGIN_FRIEND_COIN_x200_NUM = 1;
	public const int LOGIN_FRIEND_COIN_x600 = 201502;
	public const int LOGIN_FRIEND_COIN_x600_NUM = 1;
	public const int LOGIN_FRIEND_COIN_x1000 = 201503;
	public const int LOGIN_FRIEND_COIN_x1000_NUM = 1;
	public const int LOGIN_FRIEND_COIN_x2000 = 201504;
	public const int LOGIN_FRIEND_COIN_x2000_NUM = 1;
	public const int LOGIN_MAT_REMODEL_x100 = 201601;
	public const int LOGIN_MAT_REMODEL_x100_NUM = 1;
	public const int LOGIN_MAT_REMODEL_x200 = 201602;
	public const int LOGIN_MAT_REMODEL_x200_NUM = 1;
	public const int LOGIN_MAT_REMODEL_x500 = 201603;
	public const int LOGIN_MAT_REMODEL_x500_NUM = 1;
	public const int LOGIN_MAT_REMODEL_x1000 = 201604;
	public const int LOGIN_MAT_REMODEL_x1000_NUM = 1;
	/// <summary>
	/// The COMEBACK entries use prefix 21 with the same category and index digits as the plain
	/// login entries. LOGIN_COMEBACK__CP_x1 = 210101 matches LOGIN_CP_x1 = 200101, and 210601
	/// matches LOGIN_GACHA_PREMIUM at 200601.
	/// </summary>
	public const int LOGIN_COMEBACK__CP_x1 = 210101;
	public const int LOGIN_COMEBACK__CP_x1_NUM = 1;
	public const int LOGIN_COMEBACK_GACHA_PREMIUM = 210601;
	public const int LOGIN_COMEBACK_GACHA_PREMIUM_NUM = 1;
	/// <summary>
	/// LOGIN_TOTAL_n is 220000 + n, so LOGIN_TOTAL_30 is 220030. The values skip exactly as the
	/// names do (2, 5, 7, 10, 30, 50), so a new entry gets its value from its name rather than from
	/// the next free index.
	/// </summary>
	public const int LOGIN_TOTAL_2 = 220002;
	public const int LOGIN_TOTAL_2_NUM = 1;
	public const int LOGIN_TOTAL_5 = 220005;
	public const int LOGIN_TOTAL_5_NUM = 1;
	public const int LOGIN_TOTAL_7 = 220007;
	public const int LOGIN_TOTAL_7_NUM = 1;
	public const int LOGIN_TOTAL_10 = 220010;
	public const int LOGIN_TOTAL_10_NUM = 1;
	public const int LOGIN_TOTAL_30 = 220030;
	public const int LOGIN_TOTAL_30_NUM = 1;
	public const int LOGIN_TOTAL_50 = 220050;
	public const int LOGIN_TOTAL_50_NUM = 1;
	/// <summary>
	/// This constant uses prefix 23 with trailing 0001, taken from the final _01 in its name. The
	/// 1000 in the name does not appear in the value.
	/// </summary>
	public const int LOGIN_CAMPEIGN_1000_01 = 230001;
	public const int LOGIN_CAMPEIGN_1000_01_NUM = 1;
	/// <summary>
	/// Shop IDs follow the pattern 3, a two-digit category, and a two-digit index.
	/// SHOP_POT_FEVER_x10 = 300303 reads as category 03, index 03. In the three potion categories,
	/// index 01 is the single item, 02 is x5 and 03 is x10, and all of them have a _NUM of 1.
	/// </summary>
	public const int SHOP_STARTUP = 300001;
	public const int SHOP_STARTUP_NUM = 2;
	public const int SHOP_POT_AP = 300101;
	public const int SHOP_POT_AP_NUM = 1;
	public const int SHOP_POT_AP_x5 = 300102;
	public const int SHOP_POT_AP_x5_NUM = 1;
	public const int SHOP_POT_AP_x10 = 300103;
	public const int SHOP_POT_AP_x10_NUM = 1;
	public const int SHOP_POT_BP = 300201;
	public const int SHOP_POT_BP_NUM = 1;
	public const int SHOP_POT_BP_x5 = 300202;
	public const int SHOP_POT_BP_x5_NUM = 1;
	public const int SHOP_POT_BP_x10 = 300203;
	public const int SHOP_POT_BP_x10_NUM = 1;
	public const int SHOP_POT_FEVER = 300301;
	public const int SHOP_POT_FEVER_NUM = 1;
	public const int SHOP_POT_FEVER_x5 = 300302;
	public const int SHOP_POT_FEVER_x5_NUM = 1;
	public const int SHOP_POT_FEVER_x10 = 300303;
	public const int SHOP_POT_FEVER_x10_NUM = 1;
	/// <summary>
	/// SHOP_AP_x10_TICKET (category 04) and the two RAID_SET entries (category 05) are where shop
	/// _NUM values go above 1. They are 2, 2 and 3, and SHOP_STARTUP above also has 2.
	/// </summary>
	public const int SHOP_AP_x10_TICKET = 300401;
	public const int SHOP_AP_x10_TICKET_NUM = 2;
	public const int SHOP_RAID_SET_01 = 300501;
	public const int SHOP_RAID_SET_01_NUM = 2;
	public const int SHOP_RAID_SET_02 = 300502;
	public const int SHOP_RAID_SET_02_NUM = 3;
	/// <summary>
	/// Mission IDs put a leading 6 in front of the same category and index digits as the login
	/// block, so where a mission entry has a login twin, subtracting 400000 gives it. For example,
	/// MISSION_GOLD_x1000 = 601402 and 601402 - 400000 = 201402, which is LOGIN_GOLD_x1000. Mission
	/// categories go further (ring up to index 10, gold up to 09, remodel up to 12) and have no
	/// twin there.
	/// </summary>
	public const int MISSION_CP_x1 = 600101;
	public const int MISSION_CP_x1_NUM = 1;
	public const int MISSION_CP_x2 = 600102;
	public const int MISSION_CP_x2_NUM = 1;
	public const int MISSION_CP_x3 = 600103;
	public const int MISSION_CP_x3_NUM = 1;
	public const int MISSION_CP_x4 = 600104;
	public const int MISSION_CP_x4_NUM = 1;
	public const int MISSION_CP_x5 = 600105;
	public const int MISSION_CP_x5_NUM = 1;
	public const int MISSION_POT_AP_FULL = 600201;
	public const int MISSION_POT_AP_FULL_NUM = 1;
	public const int MISSION_POT_AP10 = 600202;
	public const int MISSION_POT_AP10_NUM = 1;
	public const int MISSION_POT_BP_FULL = 600301;
	public const int MISSION_POT_BP_FULL_NUM = 1;
	public const int MISSION_POT_BP1 = 600302;
	public const int MISSION_POT_BP1_NUM = 1;
	public const int MISSION_FEVER_ENERGY = 600501;
	public const int MISSION_FEVER_ENERGY_NUM = 1;
	/// <summary>
	/// As in the login block, mission category 04 is not used. Categories 05 through 12 keep the
	/// same entries and index order as their login counterparts, so each value can be checked
	/// against the login list by its last four digits.
	/// </summary>
	public const int MISSION_GACHA_PREMIUM = 600601;
	public const int MISSION_GACHA_PREMIUM_NUM = 1;
	public const int MISSION_GACHA_TICKET_SR = 600701;
	public const int MISSION_GACHA_TICKET_SR_NUM = 1;
	public const int MISSION_GACHA_TICKET_SR_15 = 600702;
	public const int MISSION_GACHA_TICKET_SR_15_NUM = 1;
	public const int MISSION_GACHA_TICKET_SR_20 = 600703;
	public const int MISSION_GACHA_TICKET_SR_20_NUM = 1;
	public const int MISSION_GACHA_TICKET_SR_25 = 600704;
	public const int MISSION_GACHA_TICKET_SR_25_NUM = 1;
	public const int MISSION_GACHA_TICKET_SSR = 600801;
	public const int MISSION_GACHA_TICKET_SSR_NUM = 1;
	public const int MISSION_GACHA_TICKET_SSR_10 = 600802;
	public const int MISSION_GACHA_TICKET_SSR_10_NUM = 1;
	public const int MISSION_GACHA_TICKET_SSR_15 = 600803;
	public const int MISSION_GACHA_TICKET_SSR_15_NUM = 1;
	public const int MISSION_EXP_ATK_C = 600901;
	public const int MISSION_EXP_ATK_C_NUM = 1;
	public const int MISSION_EXP_ATK_UC = 600902;
	public const int MISSION_EXP_ATK_UC_NUM = 1;
	public const int MISSION_EXP_ATK_R = 600903;
	public const int MISSION_EXP_ATK_R_NUM = 1;
	public const int MISSION_EXP_ATK_SR = 600904;
	public const int MISSION_EXP_ATK_SR_NUM = 1;
	public const int MISSION_EXP_ATK_SSR = 600905;
	public const int MISSION_EXP_ATK_SSR_NUM = 1;
	public const int MISSION_EXP_SHT_C = 601001;
	public const int MISSION_EXP_SHT_C_NUM = 1;
	public const int MISSION_EXP_SHT_UC = 601002;
	public const int MISSION_EXP_SHT_UC_NUM = 1;
	public const int MISSION_EXP_SHT_R = 601003;
	public const int MISSION_EXP_SHT_R_NUM = 1;
	public const int MISSION_EXP_SHT_SR = 601004;
	public const int MISSION_EXP_SHT_SR_NUM = 1;
	public const int MISSION_EXP_SHT_SSR = 601005;
	public const int MISSION_EXP_SHT_SSR_NUM = 1;
	public const int MISSION_EXP_DEF_C = 601101;
	public const int MISSION_EXP_DEF_C_NUM = 1;
	public const int MISSION_EXP_DEF_UC = 601102;
	public const int MISSION_EXP_DEF_UC_NUM = 1;
	public const int MISSION_EXP_DEF_R = 601103;
	public const int MISSION_EXP_DEF_R_NUM = 1;
	public const int MISSION_EXP_DEF_SR = 601104;
	public const int MISSION_EXP_DEF_SR_NUM = 1;
	public const int MISSION_EXP_DEF_SSR = 601105;
	public const int MISSION_EXP_DEF_SSR_NUM = 1;
	public const int MISSION_FINISHER_C = 601201;
	public const int MISSION_FINISHER_C_NUM = 1;
	public const int MISSION_FINISHER_UC = 601202;
	public const int MISSION_FINISHER_UC_NUM = 1;
	public const int MISSION_FINISHER_R = 601203;
	public const int MISSION_FINISHER_R_NUM = 1;
	public const int MISSION_FINISHER_SR = 601204;
	public const int MISSION_FINISHER_SR_NUM = 1;
	public const int MISSION_FINISHER_SSR = 601205;
	public const int MISSION_FINISHER_SSR_NUM = 1;
	/// <summary>
	/// In the mission ring category (13), the index equals the multiplier in the name, from x1 at
	/// 601301 to x10 at 601310. Even so, each _NUM stays 1.
	/// </summary>
	public const int MISSION_RING_x1 = 601301;
	public const int MISSION_RING_x1_NUM = 1;
	public const int MISSION_RING_x2 = 601302;
	public const int MISSION_RING_x2_NUM = 1;
	public const int MISSION_RING_x3 = 601303;
	public const int MISSION_RING_x3_NUM = 1;
	public const int MISSION_RING_x4 = 601304;
	public const int MISSION_RING_x4_NUM = 1;
	public const int MISSION_RING_x5 = 601305;
	public const int MISSION_RING_x5_NUM = 1;
	public const int MISSION_RING_x6 = 601306;
	public const int MISSION_RING_x6_NUM = 1;
	public const int MISSION_RING_x7 = 601307;
	public const int MISSION_RING_x7_NUM = 1;
	public const int MISSION_RING_x8 = 601308;
	public const int MISSION_RING_x8_NUM = 1;
	public const int MISSION_RING_x9 = 601309;
	public const int MISSION_RING_x9_NUM = 1;
	public const int MISSION_RING_x10 = 601310;
	public const int MISSION_RING_x10_NUM = 1;
	/// <summary>
	/// Gold indexes run 01 to 09 in steps of one, while the amounts in the names climb unevenly
	/// from 500 to 50000. The amount therefore cannot be worked out from the ID; for example,
	/// x20000 is 601406.
	/// </summary>
	public const int MISSION_GOLD_x500 = 601401;
	public const int MISSION_GOLD_x500_NUM = 1;
	public const int MISSION_GOLD_x1000 = 601402;
	public const int MISSION_GOLD_x1000_NUM = 1;
	public const int MISSION_GOLD_x2000 = 601403;
	public const int MISSION_GOLD_x2000_NUM = 1;
	public const int MISSION_GOLD_x5000 = 601404;
	public const int MISSION_GOLD_x5000_NUM = 1;
	public const int MISSION_GOLD_x10000 = 601405;
	public const int MISSION_GOLD_x10000_NUM = 1;
	public const int MISSION_GOLD_x20000 = 601406;
	public const int MISSION_GOLD_x20000_NUM = 1;
	public const int MISSION_GOLD_x30000 = 601407;
	public const int MISSION_GOLD_x30000_NUM = 1;
	public const int MISSION_GOLD_x40000 = 601408;
	public const int MISSION_GOLD_x40000_NUM = 1;
	public const int MISSION_GOLD_x50000 = 601409;
	public const int MISSION_GOLD_x50000_NUM = 1;
	public const int MISSION_FRIEND_COIN_x200 = 601501;
	public const int MISSION_FRIEND_COIN_x200_NUM = 1;
	public const int MISSION_FRIEND_COIN_x600 = 601502;
	public const int MISSION_FRIEND_COIN_x600_NUM = 1;
	public const int MISSION_FRIEND_COIN_x1000 = 601503;
	public const int MISSION_FRIEND_COIN_x1000_NUM = 1;
	public const int MISSION_FRIEND_COIN_x2000 = 601504;
	public const int MISSION_FRIEND_COIN_x2000_NUM = 1;
	/// <summary>
	/// Remodel indexes 01 to 12 follow the listed amounts in rising order. Entries 01 to 04 match
	/// the login remodel entries digit for digit after the leading 6. For example,
	/// MISSION_MAT_REMODEL_x500 = 601603 pairs with 201603.
	/// </summary>
	public const int MISSION_MAT_REMODEL_x100 = 601601;
	public const int MISSION_MAT_REMODEL_x100_NUM = 1;
	public const int MISSION_MAT_REMODEL_x200 = 601602;
	public const int MISSION_MAT_REMODEL_x200_NUM = 1;
	public const int MISSION_MAT_REMODEL_x500 = 601603;
	public const int MISSION_MAT_REMODEL_x500_NUM = 1;
	public const int MISSION_MAT_REMODEL_x1000 = 601604;
	public const int MISSION_MAT_REMODEL_x1000_NUM = 1;
	public const int MISSION_MAT_REMODEL_x1500 = 601605;
	public const int MISSION_MAT_REMODEL_x1500_NUM = 1;
	public const int MISSION_MAT_REMODEL_x2000 = 601606;
	public const int MISSION_MAT_REMODEL_x2000_NUM = 1;
	public const int MISSION_MAT_REMODEL_x2500 = 601607;
	public const int MISSION_MAT_REMODEL_x2500_NUM = 1;
	public const int MISSION_MAT_REMODEL_x3000 = 601608;
	public const int MISSION_MAT_REMODEL_x3000_NUM = 1;
	public const int MISSION_MAT_REMODEL_x3500 = 601609;
	public const int MISSION_MAT_REMODEL_x3500_NUM = 1;
	public const int MISSION_MAT_REMODEL_x4000 = 601610;
	public const int MISSION_MAT_REMODEL_x4000_NUM = 1;
	public const int MISSION_MAT_REMODEL_x4500 = 601611;
	public const int MISSION_MAT_REMODEL_x4500_NUM = 1;
	public const int MISSION_MAT_REMODEL_x5000 = 601612;
	public const int MISSION_MAT_REMODEL_x5000_NUM = 1;
	/// <summary>
	/// Categories 17 (MATERIAL_SET) and 18 (EXP_SET) appear only in the mission block. Their _NUM
	/// values, 4 for every MATERIAL_SET and 3 for every EXP_SET, are the only mission _NUM values
	/// above 1.
	/// </summary>
	public const int MISSION_MATERIAL_SET_x100 = 601701;
	public const int MISSION_MATERIAL_SET_x100_NUM = 4;
	public const int MISSION_MATERIAL_SET_x200 = 601702;
	public const int MISSION_MATERIAL_SET_x200_NUM = 4;
	public const int MISSION_MATERIAL_SET_x300 = 601703;
	public const int MISSION_MATERIAL_SET_x300_NUM = 4;
	public const int MISSION_MATERIAL_SET_x400 = 601704;
	public const int MISSION_MATERIAL_SET_x400_NUM = 4;
	public const int MISSION_MATERIAL_SET_x500 = 601705;
	public const int MISSION_MATERIAL_SET_x500_NUM = 4;
	public const int MISSION_EXP_SET_C = 601801;
	public const int MISSION_EXP_SET_C_NUM = 3;
	public const int MISSION_EXP_SET_UC = 601802;
	public const int MISSION_EXP_SET_UC_NUM = 3;
	public const int MISSION_EXP_SET_R = 601803;
	public const int MISSION_EXP_SET_R_NUM = 3;
	/// <summary>
	/// RAID_002_REWARD_xxx is 7002000 + xxx, so RAID_002_REWARD_065 is 7002065. The suffixes step
	/// by 1 up to 020, by 2 up to 062, by 2 to 5 up to 150, and then by 10 up to 200. The value
	/// always matches the name, so the gaps in the values are the gaps in the names.
	/// </summary>
	public const int RAID_002_REWARD_001 = 7002001;
	public const int RAID_002_REWARD_001_NUM = 1;
	public const int RAID_002_REWARD_002 = 7002002;
	public const int RAID_002_REWARD_002_NUM = 1;
	public const int RAID_002_REWARD_003 = 7002003;
	public const int RAID_002_REWARD_003_NUM = 1;
	public const int RAID_002_REWARD_004 = 7002004;
	public const int RAID_002_REWARD_004_NUM = 1;
	public const int RAID_002_REWARD_005 = 7002005;
	public const int RAID_002_REWARD_005_NUM = 1;
	public const int RAID_002_REWARD_006 = 7002006;
	public const int RAID_002_REWARD_006_NUM = 1;
	public const int RAID_002_REWARD_007 = 7002007;
	public const int RAID_002_REWARD_007_NUM = 1;
	public const int RAID_002_REWARD_008 = 7002008;
	public const int RAID_002_REWARD_008_NUM = 1;
	public const int RAID_002_REWARD_009 = 7002009;
	public const int RAID_002_REWARD_009_NUM = 1;
	public const int RAID_002_REWARD_010 = 7002010;
	public const int RAID_002_REWARD_010_NUM = 1;
	public const int RAID_002_REWARD_011 = 7002011;
	public const int RAID_002_REWARD_011_NUM = 1;
	public const int RAID_002_REWARD_012 = 7002012;
	public const int RAID_002_REWARD_012_NUM = 1;
	public const int RAID_002_REWARD_013 = 7002013;
	public const int RAID_002_REWARD_013_NUM = 1;
	public const int RAID_002_REWARD_014 = 7002014;
	public const int RAID_002_REWARD_014_NUM = 1;
	public const int RAID_002_REWARD_015 = 7002015;
	public const int RAID_002_REWARD_015_NUM = 1;
	public const int RAID_002_REWARD_016 = 7002016;
	public const int RAID_002_REWARD_016_NUM = 1;
	public const int RAID_002_REWARD_017 = 7002017;
	public const int RAID_002_REWARD_017_NUM = 1;
	public const int RAID_002_REWARD_018 = 7002018;
	public const int RAID_002_REWARD_018_NUM = 1;
	public const int RAID_002_REWARD_019 = 7002019;
	public const int RAID_002_REWARD_019_NUM = 1;
	public const int RAID_002_REWARD_020 = 7002020;
	public const int RAID_002_REWARD_020_NUM = 1;
	public const int RAID_002_REWARD_022 = 7002022;
	public const int RAID_002_REWARD_022_NUM = 1;
	public const int RAID_002_REWARD_024 = 7002024;
	public const int RAID_002_REWARD_024_NUM = 1;
	public const int RAID_002_REWARD_026 = 7002026;
	public const int RAID_002_REWARD_026_NUM = 1;
	public const int RAID_002_REWARD_028 = 7002028;
	public const int RAID_002_REWARD_028_NUM = 1;
	public const int RAID_002_REWARD_030 = 7002030;
	public const int RAID_002_REWARD_030_NUM = 1;
	public const int RAID_002_REWARD_032 = 7002032;
	public const int RAID_002_REWARD_032_NUM = 1;
	public const int RAID_002_REWARD_034 = 7002034;
	public const int RAID_002_REWARD_034_NUM = 1;
	public const int RAID_002_REWARD_036 = 7002036;
	public const int RAID_002_REWARD_036_NUM = 1;
	public const int RAID_002_REWARD_038 = 7002038;
	public const int RAID_002_REWARD_038_NUM = 1;
	public const int RAID_002_REWARD_040 = 7002040;
	public const int RAID_002_REWARD_040_NUM = 1;
	public const int RAID_002_REWARD_042 = 7002042;
	public const int RAID_002_REWARD_042_NUM = 1;
	public const int RAID_002_REWARD_044 = 7002044;
	public const int RAID_002_REWARD_044_NUM = 1;
	public const int RAID_002_REWARD_046 = 7002046;
	public const int RAID_002_REWARD_046_NUM = 1;
	public const int RAID_002_REWARD_048 = 7002048;
	public const int RAID_002_REWARD_048_NUM = 1;
	public const int RAID_002_REWARD_050 = 7002050;
	public const int RAID_002_REWARD_050_NUM = 1;
	public const int RAID_002_REWARD_052 = 7002052;
	public const int RAID_002_REWARD_052_NUM = 1;
	public const int RAID_002_REWARD_054 = 7002054;
	public const int RAID_002_REWARD_054_NUM = 1;
	public const int RAID_002_REWARD_056 = 7002056;
	public const int RAID_002_REWARD_056_NUM = 1;
	public const int RAID_002_REWARD_058 = 7002058;
	public const int RAID_002_REWARD_058_NUM = 1;
	public const int RAID_002_REWARD_060 = 7002060;
	public const int RAID_002_REWARD_060_NUM = 1;
	public const int RAID_002_REWARD_062 = 7002062;
	public const int RAID_002_REWARD_062_NUM = 1;
	/// <summary>
	/// The step between suffixes starts to vary here: 062, 065, 068, 070, 072, 075. The values
	/// still equal 7002000 plus the suffix as written, so each new entry in this range must have
	/// its value worked out from its own name.
	/// </summary>
	public const int RAID_002_REWARD_065 = 7002065;
	public const int RAID_002_REWARD_065_NUM = 1;
	public const int RAID_002_REWARD_068 = 7002068;
	public const int RAID_002_REWARD_068_NUM = 1;
	public const int RAID_002_REWARD_070 = 7002070;
	public const int RAID_002_REWARD_070_NUM = 1;
	public const int RAID_002_REWARD_072 = 7002072;
	public const int RAID_002_REWARD_072_NUM = 1;
	public const int RAID_002_REWARD_075 = 7002075;
	public const int RAID_002_REWARD_075_NUM = 1;
	public const int RAID_002_REWARD_078 = 7002078;
	public const int RAID_002_REWARD_078_NUM = 1;
	public const int RAID_002_REWARD_080 = 7002080;
	public const int RAID_002_REWARD_080_NUM = 1;
	public const int RAID_002_REWARD_082 = 7002082;
	public const int RAID_002_REWARD_082_NUM = 1;
	public const int RAID_002_REWARD_085 = 7002085;
	public const int RAID_002_REWARD_085_NUM = 1;
	public const int RAID_002_REWARD_088 = 7002088;
	public const int RAID_002_REWARD_088_NUM = 1;
	public const int RAID_002_REWARD_090 = 7002090;
	public const int RAID_002_REWARD_090_NUM = 1;
	public const int RAID_002_REWARD_094 = 7002094;
	public const int RAID_002_REWARD_094_NUM = 1;
	public const int RAID_002_REWARD_098 = 7002098;
	public const int RAID_002_REWARD_098_NUM = 1;
	public const int RAID_002_REWARD_100 = 7002100;
	public const int RAID_002_REWARD_100_NUM = 1;
	public const int RAID_002_REWARD_105 = 7002105;
	public const int RAID_002_REWARD_105_NUM = 1;
	public const int RAID_002_REWARD_110 = 7002110;
	public const int RAID_002_REWARD_110_NUM = 1;
	public const int RAID_002_REWARD_115 = 7002115;
	public const int RAID_002_REWARD_115_NUM = 1;
	public const int RAID_002_REWARD_120 = 7002120;
	public const int RAID_002_REWARD_120_NUM = 1;
	public const int RAID_002_REWARD_125 = 7002125;
	public const int RAID_002_REWARD_125_NUM = 1;
	public const int RAID_002_REWARD_130 = 7002130;
	public const int RAID_002_REWARD_130_NUM = 1;
	public const int RAID_002_REWARD_135 = 7002135;
	public const int RAID_002_REWARD_135_NUM = 1;
	public const int RAID_002_REWARD_140 = 7002140;
	public const int RAID_002_REWARD_140_NUM = 1;
	public const int RAID_002_REWARD_145 = 7002145;
	public const int RAID_002_REWARD_145_NUM = 1;
	/// <summary>
	/// Past 150 the suffixes step by 10 up to 200, which gives 7002200 as the highest raid reward
	/// value. That stays below the 7002900 base of the top-rank entries that follow.
	/// </summary>
	public const int RAID_002_REWARD_150 = 7002150;
	public const int RAID_002_REWARD_150_NUM = 1;
	public const int RAID_002_REWARD_160 = 7002160;
	public const int RAID_002_REWARD_160_NUM = 1;
	public const int RAID_002_REWARD_170 = 7002170;
	public const int RAID_002_REWARD_170_NUM = 1;
	public const int RAID_002_REWARD_180 = 7002180;
	public const int RAID_002_REWARD_180_NUM = 1;
	public const int RAID_002_REWARD_190 = 7002190;
	public const int RAID_002_REWARD_190_NUM = 1;
	public const int RAID_002_REWARD_200 = 7002200;
	public const int RAID_002_REWARD_200_NUM = 1;
	/// <summary>
	/// RAID_002_TOP_RANK_nn is 7002900 + nn, from 7002901 to 7002907. The _NUM values run 1, 2, 2,
	/// 2, 1, 1, 1, so ranks 02 to 04 are the only raid entries here with 2.
	/// </summary>
	public const int RAID_002_TOP_RANK_01 = 7002901;
	public const int RAID_002_TOP_RANK_01_NUM = 1;
	public const int RAID_002_TOP_RANK_02 = 7002902;
	public const int RAID_002_TOP_RANK_02_NUM = 2;
	public const int RAID_002_TOP_RANK_03 = 7002903;
	public const int RAID_002_TOP_RANK_03_NUM = 2;
	public const int RAID_002_TOP_RANK_04 = 7002904;
	public const int RAID_002_TOP_RANK_04_NUM = 2;
	public const int RAID_002_TOP_RANK_05 = 7002905;
	public const int RAID_002_TOP_RANK_05_NUM = 1;
	public const int RAID_002_TOP_RANK_06 = 7002906;
	public const int RAID_002_TOP_RANK_06_NUM = 1;
	public const int RAID_002_TOP_RANK_07 = 7002907;
	public const int RAID_002_TOP_RANK_07_NUM = 1;
	/// <summary>
	/// TOUHA_01_REWARD_nn uses the six-digit base 101000, so TOUHA_01_REWARD_04 is 101004. This
	/// block is separate from the seven-digit TOUHA_001 block that follows, even though both names
	/// start with TOUHA.
	/// </summary>
	public const int TOUHA_01_REWARD_01 = 101001;
	public const int TOUHA_01_REWARD_01_NUM = 1;
	public const int TOUHA_01_REWARD_02 = 101002;
	public const int TOUHA_01_REWARD_02_NUM = 1;
	public const int TOUHA_01_REWARD_03 = 101003;
	public const int TOUHA_01_REWARD_03_NUM = 1;
	public const int TOUHA_01_REWARD_04 = 101004;
	public const int TOUHA_01_REWARD_04_NUM = 1;
	public const int TOUHA_01_REWARD_05 = 101005;
	public const int TOUHA_01_REWARD_05_NUM = 1;
	public const int TOUHA_01_REWARD_06 = 101006;
	public const int TOUHA_01_REWARD_06_NUM = 1;
	public const int TOUHA_01_REWARD_07 = 101007;
	public const int TOUHA_01_REWARD_07_NUM = 1;
	/// <summary>
	/// TOUHA_001_REWARD_nnn is 6001000 + nnn, numbered 001 to 037 without gaps, and each _NUM is 1.
	/// For example, TOUHA_001_REWARD_025 is 6001025.
	/// </summary>
	public const int TOUHA_001_REWARD_001 = 6001001;
	public const int TOUHA_001_REWARD_001_NUM = 1;
	public const int TOUHA_001_REWARD_002 = 6001002;
	public const int TOUHA_001_REWARD_002_NUM = 1;
	public const int TOUHA_001_REWARD_003 = 6001003;
	public const int TOUHA_001_REWARD_003_NUM = 1;
	public const int TOUHA_001_REWARD_004 = 6001004;
	public const int TOUHA_001_REWARD_004_NUM = 1;
	public const int TOUHA_001_REWARD_005 = 6001005;
	public const int TOUHA_001_REWARD_005_NUM = 1;
	public const int TOUHA_001_REWARD_006 = 6001006;
	public const int TOUHA_001_REWARD_006_NUM = 1;
	public const int TOUHA_001_REWARD_007 = 6001007;
	public const int TOUHA_001_REWARD_007_NUM = 1;
	public const int TOUHA_001_REWARD_008 = 6001008;
	public const int TOUHA_001_REWARD_008_NUM = 1;
	public const int TOUHA_001_REWARD_009 = 6001009;
	public const int TOUHA_001_REWARD_009_NUM = 1;
	public const int TOUHA_001_REWARD_010 = 6001010;
	public const int TOUHA_001_REWARD_010_NUM = 1;
	public const int TOUHA_001_REWARD_011 = 6001011;
	public const int TOUHA_001_REWARD_011_NUM = 1;
	public const int TOUHA_001_REWARD_012 = 6001012;
	public const int TOUHA_001_REWARD_012_NUM = 1;
	public const int TOUHA_001_REWARD_013 = 6001013;
	public const int TOUHA_001_REWARD_013_NUM = 1;
	public const int TOUHA_001_REWARD_014 = 6001014;
	public const int TOUHA_001_REWARD_014_NUM = 1;
	public const int TOUHA_001_REWARD_015 = 6001015;
	public const int TOUHA_001_REWARD_015_NUM = 1;
	public const int TOUHA_001_REWARD_016 = 6001016;
	public const int TOUHA_001_REWARD_016_NUM = 1;
	public const int TOUHA_001_REWARD_017 = 6001017;
	public const int TOUHA_001_REWARD_017_NUM = 1;
	public const int TOUHA_001_REWARD_018 = 6001018;
	public const int TOUHA_001_REWARD_018_NUM = 1;
	public const int TOUHA_001_REWARD_019 = 6001019;
	public const int TOUHA_001_REWARD_019_NUM = 1;
	public const int TOUHA_001_REWARD_020 = 6001020;
	public const int TOUHA_001_REWARD_020_NUM = 1;
	public const int TOUHA_001_REWARD_021 = 6001021;
	public const int TOUHA_001_REWARD_021_NUM = 1;
	public const int TOUHA_001_REWARD_022 = 6001022;
	public const int TOUHA_001_REWARD_022_NUM = 1;
	public const int TOUHA_001_REWARD_023 = 6001023;
	public const int TOUHA_001_REWARD_023_NUM = 1;
	public const int TOUHA_001_REWARD_024 = 6001024;
	public const int TOUHA_001_REWARD_024_NUM = 1;
	public const int TOUHA_001_REWARD_025 = 6001025;
	public const int TOUHA_001_REWARD_025_NUM = 1;
	public const int TOUHA_001_REWARD_026 = 6001026;
	public const int TOUHA_001_REWARD_026_NUM = 1;
	public const int TOUHA_001_REWARD_027 = 6001027;
	public const int TOUHA_001_REWARD_027_NUM = 1;
	public const int TOUHA_001_REWARD_028 = 6001028;
	public const int TOUHA_001_REWARD_028_NUM = 1;
	public const int TOUHA_001_REWARD_029 = 6001029;
	public const int TOUHA_001_REWARD_029_NUM = 1;
	public const int TOUHA_001_REWARD_030 = 6001030;
	public const int TOUHA_001_REWARD_030_NUM = 1;
	public const int TOUHA_001_REWARD_031 = 6001031;
	public const int TOUHA_001_REWARD_031_NUM = 1;
	public const int TOUHA_001_REWARD_032 = 6001032;
	public const int TOUHA_001_REWARD_032_NUM = 1;
	public const int TOUHA_001_REWARD_033 = 6001033;
	public const int TOUHA_001_REWARD_033_NUM = 1;
	public const int TOUHA_001_REWARD_034 = 6001034;
	public const int TOUHA_001_REWARD_034_NUM = 1;
	public const int TOUHA_001_REWARD_035 = 6001035;
	public const int TOUHA_001_REWARD_035_NUM = 1;
	public const int TOUHA_001_REWARD_036 = 6001036;
	public const int TOUHA_001_REWARD_036_NUM = 1;
	public const int TOUHA_001_REWARD_037 = 6001037;
	public const int TOUHA_001_REWARD_037_NUM = 1;
	/// <summary>
	/// TOUHA_002_TOP_RANK_nn is 6001900 + nn, well above the 6001037 that ends the reward list, so
	/// the two lists do not overlap. The _NUM values fall with rank: 5, 5, 4, 3 and then 1 for rank
	/// 05.
	/// </summary>
	public const int TOUHA_002_TOP_RANK_01 = 6001901;
	public const int TOUHA_002_TOP_RANK_01_NUM = 5;
	public const int TOUHA_002_TOP_RANK_02 = 6001902;
	public const int TOUHA_002_TOP_RANK_02_NUM = 5;
	public const int TOUHA_002_TOP_RANK_03 = 6001903;
	public const int TOUHA_002_TOP_RANK_03_NUM = 4;
	public const int TOUHA_002_TOP_RANK_04 = 6001904;
	public const int TOUHA_002_TOP_RANK_04_NUM = 3;
	public const int TOUHA_002_TOP_RANK_05 = 6001905;
	public const int TOUHA_002_TOP_RANK_05_NUM = 1;
	public const int TOUHA_002_TOP_RANK_06 = 6001906;
}

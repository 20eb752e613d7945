/// <summary>
/// Holds integer item IDs as public constants, with no methods, instance fields or state, so other
/// code can name an item instead of writing its number. The values fall into separate numeric
/// blocks: single IDs below 50, potion, material, cell and limit-break IDs in the hundreds, a long
/// rising run from 10000, two more ticket runs from 12000 and 13000, and a patterned PP_MAT_ grid
/// from 30701 with one extra entry at 31200. Every member is const, so reading one needs no
/// instance, and each can serve as a switch case label. C# copies const values into the code that
/// uses them at compile time, so another assembly keeps the old number after a value here changes,
/// until that assembly is rebuilt.
/// </summary>
public class ItemDef
{
	/// <summary>
	/// Values 1, 2 and 4 look like powers of two, but the block goes on with 5, 7, 9 and 10, so
	/// these are plain IDs to compare with ==. Combining them as bit flags lands on other items:
	/// POT_STAMINA | POT_EP is 1 | 4 = 5, which is ARENA_MEDAL.
	/// </summary>
	public const int POT_STAMINA = 1;
	public const int POT_POWER = 2;
	public const int POT_EP = 4;
	/// <summary>
	/// Numbering in this low block skips values: 3, 6, 8, 12 and 15, among others, have no name in
	/// this class. Code that walks a range of IDs cannot assume each integer has a constant.
	/// </summary>
	public const int ARENA_MEDAL = 5;
	public const int GACHA_PREMIUM = 7;
	public const int MAT_REMODEL = 9;
	public const int GOLD = 10;
	public const int COIN_NORMAL = 11;
	public const int RING = 13;
	public const int SHINGEKI_PT = 14;
	public const int RAID_COIN = 16;
	public const int CHIP_EVENT = 17;
	public const int FEVER_ENERGY = 18;
	public const int RAID_PT = 19;
	/// <summary>
	/// The SR ticket family takes 20 to 23 and the SSR family 30 to 32. The numeric suffix belongs
	/// to the name only and is not the value: GACHA_TICKET_SR_15 is 21, and GACHA_TICKET_SSR_10 is
	/// 31.
	/// </summary>
	public const int GACHA_TICKET_SR = 20;
	public const int GACHA_TICKET_SR_15 = 21;
	public const int GACHA_TICKET_SR_20 = 22;
	public const int GACHA_TICKET_SR_25 = 23;
	public const int GACHA_TICKET_SSR = 30;
	public const int GACHA_TICKET_SSR_10 = 31;
	public const int GACHA_TICKET_SSR_15 = 32;
	/// <summary>
	/// IDs 33 to 36 follow straight after the SSR tickets. 37 to 39 are unnamed, so CHIP_RAID opens
	/// a new run at 40.
	/// </summary>
	public const int R_PLUS_CHIP = 33;
	public const int PILOT_CHIP = 34;
	public const int SS_CHIP = 35;
	public const int CRYSTAL_FRAGMENT = 36;
	public const int CHIP_RAID = 40;
	public const int CHIP_KOURIN = 41;
	public const int PASSPORT = 42;
	public const int TREASURE_CHEST = 43;
	/// <summary>
	/// The three MULTI_ entries are consecutive, so the check 44 &lt;= id &lt;= 46 matches exactly
	/// those three and no other constant here.
	/// </summary>
	public const int MULTI_PT = 44;
	public const int MULTI_COIN = 45;
	public const int MULTI_CHIP = 46;
	public const int SPECIAL_CHIP = 47;
	/// <summary>
	/// MATERIAL_A to MATERIAL_D take 101 to 104, so the letter's place in the alphabet is the last
	/// digit. Example: MATERIAL_C is the third letter, which gives 103.
	/// </summary>
	public const int MATERIAL_A = 101;
	public const int MATERIAL_B = 102;
	public const int MATERIAL_C = 103;
	public const int MATERIAL_D = 104;
	/// <summary>
	/// The potion variants live in their own hundreds, apart from the base potions at 1, 2 and 4:
	/// POT_MP at 200 and 201, POT_STAMINA_10 at 300, POT_POWER_1 and POT_EP5 at 400 and 401. A test
	/// for any stamina potion therefore has to check both 1 and 300.
	/// </summary>
	public const int POT_MP = 200;
	public const int POT_MP_1000 = 201;
	public const int POT_STAMINA_10 = 300;
	public const int POT_POWER_1 = 400;
	public const int POT_EP5 = 401;
	/// <summary>
	/// Five role groups (ATTACKER, TANK, SHOOTER, FIGHTER, BLASTER) and then ALL each take three
	/// consecutive IDs for grades A, B and C. So value = 501 + 3 × group index + grade index.
	/// Example: CELL_FIGHTER_B is group 3, grade 1, giving 501 + 9 + 1 = 511. Putting a new group
	/// anywhere but after CELL_ALL_C would shift every later value.
	/// </summary>
	public const int CELL_ATTACKER_A = 501;
	public const int CELL_ATTACKER_B = 502;
	public const int CELL_ATTACKER_C = 503;
	public const int CELL_TANK_A = 504;
	public const int CELL_TANK_B = 505;
	public const int CELL_TANK_C = 506;
	public const int CELL_SHOOTER_A = 507;
	public const int CELL_SHOOTER_B = 508;
	public const int CELL_SHOOTER_C = 509;
	public const int CELL_FIGHTER_A = 510;
	public const int CELL_FIGHTER_B = 511;
	public const int CELL_FIGHTER_C = 512;
	public const int CELL_BLASTER_A = 513;
	public const int CELL_BLASTER_B = 514;
	public const int CELL_BLASTER_C = 515;
	/// <summary>
	/// CELL_ALL_ fills the sixth triple, 516 to 518, which is group index 5 in the formula above.
	/// CELL_ALL_C at 518 is the highest cell ID.
	/// </summary>
	public const int CELL_ALL_A = 516;
	public const int CELL_ALL_B = 517;
	public const int CELL_ALL_C = 518;
	/// <summary>
	/// Limit-break fragments run from 601 to 606, one ID per group with no grades. Their group
	/// order (ATTACK, SHOOTER, TANK, BRAVE, CANNON, ALL) differs from the CELL order, where TANK
	/// comes before SHOOTER, so an index worked out in one block does not carry over. Example: 601
	/// + 1 is the SHOOTER fragment, while group index 1 among the cells, 501 + 3 × 1, is
	/// CELL_TANK_A.
	/// </summary>
	public const int LIMIT_BREAK_FRAGMENT_ATTACK = 601;
	public const int LIMIT_BREAK_FRAGMENT_SHOOTER = 602;
	public const int LIMIT_BREAK_FRAGMENT_TANK = 603;
	public const int LIMIT_BREAK_FRAGMENT_BRAVE = 604;
	public const int LIMIT_BREAK_FRAGMENT_CANNON = 605;
	public const int LIMIT_BREAK_FRAGMENT_ALL = 606;
	/// <summary>
	/// From 10000 the IDs rise in declaration order, and each entry takes the next value after the
	/// line above in most places. Some values inside the run, such as 10035, 10036 and 10222, have
	/// no name, so the highest value minus 10000 is not the number of entries.
	/// </summary>
	public const int OMAKE_TICKET1 = 10000;
	/// <summary>
	/// Related entries in this run use several prefix spellings (EVENT_TICKET_, E_T_, ET_, K_E_T_,
	/// G_E_T_, EGT_). The number carries nothing of the prefix, so items must be matched against
	/// the named constants, not grouped by taking apart the names.
	/// </summary>
	public const int EVENT_TICKET_PLE2 = 10001;
	public const int EVENT_TICKET_GACHA_FES = 10002;
	public const int EVENT_TICKET_SECOND_UNIT = 10003;
	public const int EVENT_TICKET_MAZINKAIZER = 10004;
	public const int EVENT_TICKET_GACHA_FES201604 = 10005;
	public const int EVENT_TICKET_MEROWLINK = 10006;
	public const int EVENT_TICKET_GACHA_FES201605 = 10007;
	public const int EVENT_TICKET_GACHA_SRW25 = 10008;
	public const int EVENT_TICKET_THE_O = 10009;
	public const int EVENT_TICKET_BIRUBAIN = 10010;
	public const int EVENT_TICKET_GACHA_FES201606 = 10011;
	public const int EVENT_TICKET_OLIVE = 10012;
	public const int EVENT_TICKET_MIZUGI2016 = 10013;
	public const int EVENT_TICKET_GACHA_FES201607 = 10014;
	public const int EVENT_TICKET_GACHA_FES201608 = 10015;
	public const int EVENT_TICKET_BELTA = 10016;
	public const int EVENT_TICKET_UMASUGI500 = 10017;
	/// <summary>
	/// At 10018 this entry sits between two EVENT_TICKET_ entries. Its place in the run follows
	/// declaration order, not its prefix.
	/// </summary>
	public const int ET_SHINNGEKI_HELL201609 = 10018;
	public const int EVENT_TICKET_GACHA_FES201609 = 10019;
	public const int EVENT_TICKET_BORDER_BREAK = 10020;
	public const int EVENT_TICKET_RED = 10021;
	public const int EVENT_TICKET_EX = 10022;
	public const int EVENT_TICKET_EX_SR = 10023;
	public const int EVENT_TICKET_EX_SSR = 10024;
	public const int EVENT_TICKET_BLS_MEROWLINK = 10025;
	public const int EVENT_TICKET_GACHA_FES201610 = 10026;
	/// <summary>
	/// A K_E_T_ entry sits one above the E_T_ or EVENT_TICKET_ entry with the same suffix. Example:
	/// EVENT_TICKET_GACHA_FES201610 is 10026 and K_E_T_GACHA_FES201610 is 10027.
	/// </summary>
	public const int K_E_T_GACHA_FES201610 = 10027;
	public const int EVENT_TICKET_PLE_TO_PLE = 10028;
	public const int EVENT_TICKET_GACHA_FES201611 = 10029;
	public const int K_E_T_GACHA_FES201611 = 10030;
	public const int EVENT_TICKET_ONSEN = 10031;
	public const int EVENT_TICKET_GREEN = 10032;
	public const int E_T_GACHA_20161209 = 10033;
	/// <summary>
	/// The next entry, E_T_OTOSHIDAMA2017, is 10037, three above this one's 10034. In the first
	/// part of the run, this is the one step larger than one.
	/// </summary>
	public const int NEW_YEAR2017_EX_TICKET_R = 10034;
	public const int E_T_OTOSHIDAMA2017 = 10037;
	public const int NEW_COMER_SP_201612 = 10038;
	public const int E_T_GACHA_XDAY201612 = 10039;
	public const int E_T_GACHA_FES201612 = 10040;
	public const int K_E_T_GACHA_FES201612 = 10041;
	public const int E_T_G_RENEWAL201701 = 10042;
	public const int K_E_T_G_RENEWAL201701 = 10043;
	public const int EVENT_TICKET_AMETHYST = 10044;
	public const int EVENT_TICKET_EX_2017 = 10045;
	public const int EVENT_TICKET_EX_SR_2017 = 10046;
	public const int EVENT_TICKET_EX_SSR_2017 = 10047;
	public const int E_T_CROSS_FES_201701 = 10048;
	public const int E_T_GACHA_FES201701 = 10049;
	public const int K_E_T_GACHA_FES201701 = 10050;
	public const int FASHIONABLE_T_GACHA_201701 = 10051;
	public const int E_T_CHOCOLATE_201702 = 10052;
	public const int ENCORE_EX_TICKET = 10053;
	public const int E_T_G_RENEWAL201702 = 10054;
	public const int E_T_G2_RENEWAL201702 = 10055;
	public const int E_T_GACHA_FES201702 = 10056;
	public const int K_E_T_GACHA_FES201702 = 10057;
	public const int FASHIONABLE_T_GACHA_201702 = 10058;
	public const int EVENT_TICKET_HIKIKAE = 10059;
	public const int EVENT_TICKET_EX_SPRING = 10060;
	public const int EVENT_TICKET_EX_SR_SPRING = 10061;
	public const int EVENT_TICKET_EX_SSR_SPRING = 10062;
	public const int EVENT_TICKET_SPRING = 10063;
	public const int ET_RENGOKU_201703 = 10064;
	public const int TEIGEKI_R_SEAT = 10065;
	public const int TEIGEKI_S_SEAT = 10066;
	public const int TEIGEKI_SS_SEAT = 10067;
	public const int EX_TICKET_201703 = 10068;
	public const int EX_SR_TICKET_201703 = 10069;
	public const int EX_SSR_TICKET_201703 = 10070;
	public const int EX_TICKET_201704 = 10071;
	public const int EX_SSR_TICKET_201704 = 10072;
	public const int P_SP_T_201704 = 10073;
	public const int E_T_G_RENEWAL201704 = 10074;
	public const int E_T_GACHA_FES201704 = 10075;
	public const int K_E_T_GACHA_FES201704 = 10076;
	/// <summary>
	/// From here a G_E_T_ entry often follows the K_E_T_ entry, making three consecutive IDs with
	/// the same suffix: 10075, 10076 and 10077. Not every suffix has all three.
	/// G_E_T_GACHA_FES201803 at 10228 has no E_T_ or K_E_T_ partner in this class.
	/// </summary>
	public const int G_E_T_GACHA_FES201704 = 10077;
	public const int EX_TICKET_201704_2 = 10078;
	public const int EX_SR_TICKET_201704_2 = 10079;
	public const int EX_SSR_TICKET_201704_2 = 10080;
	public const int SOLIS_TICKET_201705 = 10081;
	public const int E_T_GACHA_201705 = 10082;
	/// <summary>
	/// This identifier and others like it contain the Greek letter Ω, which C# accepts as an
	/// identifier letter. References must use that exact character, not a Latin O or a zero.
	/// </summary>
	public const int SHINNGEKI_TICKETΩ201705 = 10083;
	public const int E_T_GACHA_FES201705 = 10084;
	public const int K_E_T_GACHA_FES201705 = 10085;
	public const int G_E_T_GACHA_FES201705 = 10086;
	public const int EX_TICKET_201705_2 = 10087;
	public const int EX_SR_TICKET_201705_2 = 10088;
	public const int EX_SSR_TICKET_201705_2 = 10089;
	/// <summary>
	/// EVENT_G_T_ and EVENT_G_TΩ_ entries with the same suffix come as adjacent pairs, with the Ω
	/// entry one higher: here 10090 and 10091.
	/// </summary>
	public const int EVENT_G_T_20170609 = 10090;
	public const int EVENT_G_TΩ_20170609 = 10091;
	public const int CHANCE_201706 = 10092;
	public const int ENERGY_TICKET = 10093;
	/// <summary>
	/// EX_TICKET_, EX_SR_TICKET_ and EX_SSR_TICKET_ with the same suffix take three consecutive
	/// values, so here the SSR ID is the plain ID + 2 (10094 and 10096). The +2 holds only when all
	/// three are listed. EX_SSR_TICKET_201805_1, at 10243, is just one above EX_TICKET_201805_1.
	/// </summary>
	public const int EX_TICKET_201706_1 = 10094;
	public const int EX_SR_TICKET_201706_1 = 10095;
	public const int EX_SSR_TICKET_201706_1 = 10096;
	/// <summary>
	/// A plain SHINNGEKI_TICKET entry and the Ω entry with the same suffix are adjacent, with the Ω
	/// entry one higher (10097 and 10098). Some Ω entries, such as the one at 10083, have no plain
	/// partner right before them.
	/// </summary>
	public const int SHINNGEKI_TICKET201706 = 10097;
	public const int SHINNGEKI_TICKETΩ201706 = 10098;
	public const int E_T_GACHA_FES201706 = 10099;
	public const int K_E_T_GACHA_FES201706 = 10100;
	public const int G_E_T_GACHA_FES201706 = 10101;
	public const int EVENT_G_T_20170709 = 10102;
	public const int EVENT_G_TΩ_20170709 = 10103;
	public const int CHANCE_201707 = 10104;
	public const int EX_TICKET_201707_1 = 10105;
	public const int EX_SR_TICKET_201707_1 = 10106;
	public const int EX_SSR_TICKET_201707_1 = 10107;
	public const int DBZ_TICKET = 10108;
	public const int SHINNGEKI_TICKET201707 = 10109;
	public const int SHINNGEKI_TICKETΩ201707 = 10110;
	public const int E_T_GACHA_FES201707 = 10111;
	public const int K_E_T_GACHA_FES201707 = 10112;
	public const int G_E_T_GACHA_FES201707 = 10113;
	public const int EVENT_G_T_20170809 = 10114;
	public const int EVENT_G_TΩ_20170809 = 10115;
	public const int CHANCE_201708 = 10116;
	public const int EX_TICKET_201708_1 = 10117;
	public const int EX_SR_TICKET_201708_1 = 10118;
	public const int EX_SSR_TICKET_201708_1 = 10119;
	public const int P_TICKET = 10120;
	public const int SHINNGEKI_TICKET201708 = 10121;
	public const int SHINNGEKI_TICKETΩ201708 = 10122;
	public const int E_T_GACHA_FES201708 = 10123;
	public const int K_E_T_GACHA_FES201708 = 10124;
	public const int G_E_T_GACHA_FES201708 = 10125;
	/// <summary>
	/// The RAID_COIN_GOLD_ and RAID_COIN_RAINBOW_ entries come in adjacent pairs and are separate
	/// IDs from RAID_COIN, which is 16. A comparison against RAID_COIN alone matches neither of
	/// them.
	/// </summary>
	public const int RAID_COIN_GOLD_201709 = 10126;
	public const int RAID_COIN_RAINBOW_201709 = 10127;
	public const int EX_TICKET_201709_1 = 10128;
	public const int EX_SR_TICKET_201709_1 = 10129;
	public const int EX_SSR_TICKET_201709_1 = 10130;
	public const int CINDERELLA_TICKET = 10131;
	public const int EVENT_G_T_20170909 = 10132;
	public const int EVENT_G_TΩ_20170909 = 10133;
	public const int EX_TICKET_201709_2 = 10134;
	public const int EX_SR_TICKET_201709_2 = 10135;
	public const int EX_SSR_TICKET_201709_2 = 10136;
	public const int ANNIVERSARY_TICKET = 10137;
	public const int SHINNGEKI_TICKET201709 = 10138;
	public const int SHINNGEKI_TICKETΩ201709 = 10139;
	public const int E_T_GACHA_FES201709 = 10140;
	public const int K_E_T_GACHA_FES201709 = 10141;
	public const int G_E_T_GACHA_FES201709 = 10142;
	public const int RAID_COIN_GOLD_201710 = 10143;
	public const int RAID_COIN_RAINBOW_201710 = 10144;
	public const int EVENT_G_T_20171009 = 10145;
	public const int EVENT_G_TΩ_20171009 = 10146;
	public const int EX_TICKET_201710_1 = 10147;
	public const int EX_SR_TICKET_201710_1 = 10148;
	public const int EX_SSR_TICKET_201710_1 = 10149;
	public const int SHINNGEKI_TICKET201710 = 10150;
	public const int SHINNGEKI_TICKETΩ201710 = 10151;
	public const int E_T_GACHA_FES201710 = 10152;
	public const int K_E_T_GACHA_FES201710 = 10153;
	public const int G_E_T_GACHA_FES201710 = 10154;
	public const int RAID_COIN_GOLD_201711 = 10155;
	public const int RAID_COIN_RAINBOW_201711 = 10156;
	public const int EX_TICKET_201711_1 = 10157;
	public const int EX_SR_TICKET_201711_1 = 10158;
	public const int EX_SSR_TICKET_201711_1 = 10159;
	public const int EVENT_G_T_20171109 = 10160;
	public const int EVENT_G_TΩ_20171109 = 10161;
	public const int CHANCE_201711 = 10162;
	public const int SHINNGEKI_TICKET201711 = 10163;
	public const int SHINNGEKI_TICKETΩ201711 = 10164;
	public const int E_T_GACHA_FES201711 = 10165;
	public const int K_E_T_GACHA_FES201711 = 10166;
	public const int G_E_T_GACHA_FES201711 = 10167;
	public const int RAID_COIN_GOLD_201712 = 10168;
	public const int RAID_COIN_RAINBOW_201712 = 10169;
	public const int EVENT_G_T_201712 = 10170;
	public const int EVENT_G_TΩ_201712 = 10171;
	public const int SHINNGEKI_TICKET201712 = 10172;
	public const int SHINNGEKI_TICKETΩ201712 = 10173;
	public const int EX_TICKET_201712_1 = 10174;
	public const int EX_SR_TICKET_201712_1 = 10175;
	public const int EX_SSR_TICKET_201712_1 = 10176;
	public const int XMAS_EX_TICKET_201712_1 = 10177;
	public const int ROCKMAN_TICKET = 10178;
	public const int XMAS_PREZENT201712 = 10179;
	public const int E_T_GACHA_FES201712 = 10180;
	public const int K_E_T_GACHA_FES201712 = 10181;
	public const int G_E_T_GACHA_FES201712 = 10182;
	public const int G_E_T_GACHA_MERIKURI = 10183;
	public const int RAID_COIN_GOLD_201801 = 10184;
	public const int RAID_COIN_RAINBOW_201801 = 10185;
	public const int E_T_OTOSHIDAMA2018 = 10186;
	public const int EVENT_G_T_201801 = 10187;
	public const int EVENT_G_TΩ_201801 = 10188;
	public const int EX_FES_TICKET_201801 = 10189;
	public const int E_T_GACHA_FES201801 = 10190;
	public const int K_E_T_GACHA_FES201801 = 10191;
	public const int G_E_T_GACHA_FES201801 = 10192;
	public const int EX_TICKET_201801_1 = 10193;
	public const int EX_SR_TICKET_201801_1 = 10194;
	public const int EX_SSR_TICKET_201801_1 = 10195;
	public const int E_T_FRAGMENT201801 = 10196;
	public const int SHINNGEKI_TICKET201801 = 10197;
	public const int SHINNGEKI_TICKETΩ201801 = 10198;
	public const int VIDEO_TICKET = 10199;
	public const int EX_TICKET_201802_1 = 10200;
	public const int EX_SR_TICKET_201802_1 = 10201;
	public const int EX_SSR_TICKET_201802_1 = 10202;
	public const int RAID_COIN_GOLD_201802 = 10203;
	public const int RAID_COIN_RAINBOW_201802 = 10204;
	public const int EVENT_G_T_201802 = 10205;
	public const int GIRI_G_T_201802 = 10206;
	public const int HONMEI_G_T_201802 = 10207;
	public const int E_T_CHOCOLATE_201802 = 10208;
	public const int SUPER_CRYSTAL_FES_201802 = 10209;
	public const int SHINNGEKI_TICKET201802 = 10210;
	public const int SHINNGEKI_TICKETΩ201802 = 10211;
	public const int E_T_GACHA_FES201802 = 10212;
	public const int K_E_T_GACHA_FES201802 = 10213;
	public const int G_E_T_GACHA_FES201802 = 10214;
	public const int E_T_FRAGMENT201802 = 10215;
	public const int RAID_COIN_GOLD_201803 = 10216;
	public const int RAID_COIN_RAINBOW_201803 = 10217;
	public const int EVENT_G_T_201803 = 10218;
	public const int EVENT_G_TΩ_201803 = 10219;
	public const int EX_TICKET_201803_1 = 10220;
	public const int EX_SR_TICKET_201803_1 = 10221;
	/// <summary>
	/// This entry is 10223, two above EX_SR_TICKET_201803_1 at 10221, and no constant here uses
	/// 10222. The +2 step therefore lands on this entry even though its name is not in the
	/// EX_SSR_TICKET_ form.
	/// </summary>
	public const int EX_SSR_TAIKI_TICKET_201803_1 = 10223;
	public const int GACHA_TICKET_HIKIKAE_2018 = 10224;
	public const int GACHA_TICKET_HOJO_2018 = 10225;
	public const int SHINNGEKI_TICKET201803 = 10226;
	public const int SHINNGEKI_TICKETΩ201803 = 10227;
	public const int G_E_T_GACHA_FES201803 = 10228;
	public const int E_T_FRAGMENT201803 = 10229;
	public const int RAID_COIN_GOLD_201804 = 10230;
	public const int RAID_COIN_RAINBOW_201804 = 10231;
	public const int EVENT_G_T_201804 = 10232;
	public const int EVENT_G_TΩ_201804 = 10233;
	public const int EX_TICKET_201804_1 = 10234;
	public const int GACHA_TICKET_EVA201804 = 10235;
	public const int SHINNGEKI_TICKET201804 = 10236;
	public const int SHINNGEKI_TICKETΩ201804 = 10237;
	public const int G_E_T_GACHA_FES201804 = 10238;
	public const int E_T_FRAGMENT201804 = 10239;
	public const int RAID_COIN_GOLD_201805 = 10240;
	public const int RAID_COIN_RAINBOW_201805 = 10241;
	public const int EX_TICKET_201805_1 = 10242;
	public const int EX_SSR_TICKET_201805_1 = 10243;
	public const int EVENT_G_T_201805 = 10244;
	public const int EVENT_G_TΩ_201805 = 10245;
	public const int SHINNGEKI_TICKET201805 = 10246;
	public const int SHINNGEKI_TICKETΩ201805 = 10247;
	public const int EGT_GOKU201805 = 10248;
	public const int EGT_FRAGMENT201805 = 10249;
	public const int RAID_COIN_GOLD_201806 = 10250;
	public const int RAID_COIN_RAINBOW_201806 = 10251;
	public const int EGT_201806 = 10252;
	/// <summary>
	/// EGTΩ_ entries follow the same Ω pairing, one above the EGT_ entry with the same suffix:
	/// 10252 and 10253. The SHINNGEKI_TICKET spellings keep appearing alongside them in the same
	/// run.
	/// </summary>
	public const int EGTΩ_201806 = 10253;
	public const int EX_TICKET_201806_1 = 10254;
	public const int EX_SR_TICKET_201806_1 = 10255;
	public const int EX_SSR_TICKET_201806_1 = 10256;
	public const int SUPACHAN_201806 = 10257;
	public const int SHINNGEKI_TICKET201806 = 10258;
	public const int SHINNGEKI_TICKETΩ201806 = 10259;
	public const int EGT_GOKU201806 = 10260;
	public const int EGT_FRAGMENT201806 = 10261;
	public const int DAY1000_TICKET = 10262;
	public const int RAID_COIN_GOLD_201807 = 10263;
	public const int RAID_COIN_RAINBOW_201807 = 10264;
	public const int EGT_201807 = 10265;
	public const int EGTΩ_201807 = 10266;
	public const int SHINNGEKI_TICKET201807 = 10267;
	public const int SHINNGEKI_TICKETΩ201807 = 10268;
	public const int EGT_GOKU201807 = 10269;
	public const int EGT_FRAGMENT201807 = 10270;
	public const int RAID_COIN_GOLD_201808 = 10271;
	public const int RAID_COIN_RAINBOW_201808 = 10272;
	public const int SUPER_CRYSTAL_FES_201808 = 10273;
	public const int EGT_201808 = 10274;
	public const int EGTΩ_201808 = 10275;
	public const int SHINNGEKI_TICKET201808 = 10276;
	public const int SHINNGEKI_TICKETΩ201808 = 10277;
	public const int ENERGY_TICKET2 = 10278;
	public const int EGT_FRAGMENT201808 = 10279;
	public const int RAID_COIN_GOLD_201809 = 10280;
	public const int RAID_COIN_RAINBOW_201809 = 10281;
	public const int OWABI_TICKET_201809 = 10282;
	public const int EGT_201809 = 10283;
	/// <summary>
	/// At 10284 this is the highest value in the run that starts at 10000. The next constant jumps
	/// to 12000.
	/// </summary>
	public const int EGTΩ_201809 = 10284;
	/// <summary>
	/// A second ticket block starts at 12000 and mostly rises by one, ending at 12019. No constant
	/// uses 12008.
	/// </summary>
	public const int STARTUP_GACHA_TICKET = 12000;
	public const int SP_GACHA_TICKET_SSR = 12001;
	public const int PINPOINT_SP_GACHA_TICKET = 12002;
	public const int GOLD_TICKET = 12003;
	public const int SILVER_TICKET = 12004;
	public const int BRONZE_TICKET = 12005;
	public const int DAYLY_TICKET = 12006;
	/// <summary>
	/// This SHINNGEKI_TICKET entry takes 12007 instead of a value in the 10000 run, as do
	/// SHINNGEKI_SP_TICKET201702 at 12012 and SHINNGEKI_TICKETΩ201704 at 12014. A test for the
	/// 10000 range does not find them.
	/// </summary>
	public const int SHINNGEKI_TICKET201609 = 12007;
	public const int NEW_PLAYER_CP_TICKET = 12009;
	public const int TAIKI_GACHA_TICKET = 12010;
	public const int GACHA_TICKET_SSR_Q_SET = 12011;
	public const int SHINNGEKI_SP_TICKET201702 = 12012;
	public const int TAIKI_SUPER_GACHA_TICKET = 12013;
	public const int SHINNGEKI_TICKETΩ201704 = 12014;
	public const int FRIEND_GSCHA_STAR_SSR = 12015;
	public const int FRIEND_GSCHA_STAR_10REN = 12016;
	public const int SSR_TICKET_SHT = 12017;
	public const int SSR_TICKET_ATK = 12018;
	public const int SSR_TICKET_DEF = 12019;
	/// <summary>
	/// IDs 13000 to 13009 form a third ticket block with no unnamed values in it. FIGHTER_TICKET
	/// and BLASTER_TICKET, at 13006 and 13007, are separate IDs from the SUPER tickets at 13001 and
	/// 13002.
	/// </summary>
	public const int SEIHA_GACHA_TICKET = 13000;
	public const int FIGHTER_SUPER_TICKET = 13001;
	public const int BLASTER_SUPER_TICKET = 13002;
	public const int PREMIUM_SSR_GACHA_TICKET = 13003;
	public const int NEW_ROLE_2_GACHA_TICKET = 13004;
	public const int NEW_ROLE_2_SUPER_GACHA_TICKET = 13005;
	public const int FIGHTER_TICKET = 13006;
	public const int BLASTER_TICKET = 13007;
	public const int KIRYOKU_TICKET = 13008;
	public const int RANKER_TICKET = 13009;
	/// <summary>
	/// Each PP_MAT_ grid value = family × 100 + colour × 10 + rarity. The family digits are 307
	/// DIA, 308 ROUND, 309 SMART, 310 SQUARE, 311 TEAR. The colour digit is 0 RED, 1 GREEN, 2 BLUE,
	/// 3 ORANGE, 4 PURPLE. The rarity digit is 1 C, 2 UC, 3 R, 4 SR, 5 SSR. Example:
	/// PP_MAT_SQUARE_BLUE_SR = 310 × 100 + 2 × 10 + 4 = 31024.
	/// </summary>
	public const int PP_MAT_DIA_RED_C = 30701;
	public const int PP_MAT_DIA_RED_UC = 30702;
	public const int PP_MAT_DIA_RED_R = 30703;
	public const int PP_MAT_DIA_RED_SR = 30704;
	public const int PP_MAT_DIA_RED_SSR = 30705;
	public const int PP_MAT_DIA_GREEN_C = 30711;
	public const int PP_MAT_DIA_GREEN_UC = 30712;
	public const int PP_MAT_DIA_GREEN_R = 30713;
	public const int PP_MAT_DIA_GREEN_SR = 30714;
	public const int PP_MAT_DIA_GREEN_SSR = 30715;
	public const int PP_MAT_DIA_BLUE_C = 30721;
	public const int PP_MAT_DIA_BLUE_UC = 30722;
	public const int PP_MAT_DIA_BLUE_R = 30723;
	public const int PP_MAT_DIA_BLUE_SR = 30724;
	public const int PP_MAT_DIA_BLUE_SSR = 30725;
	public const int PP_MAT_DIA_ORANGE_C = 30731;
	public const int PP_MAT_DIA_ORANGE_UC = 30732;
	public const int PP_MAT_DIA_ORANGE_R = 30733;
	public const int PP_MAT_DIA_ORANGE_SR = 30734;
	public const int PP_MAT_DIA_ORANGE_SSR = 30735;
	public const int PP_MAT_DIA_PURPLE_C = 30741;
	public const int PP_MAT_DIA_PURPLE_UC = 30742;
	public const int PP_MAT_DIA_PURPLE_R = 30743;
	public const int PP_MAT_DIA_PURPLE_SR = 30744;
	public const int PP_MAT_DIA_PURPLE_SSR = 30745;
	/// <summary>
	/// ROUND repeats the DIA layout one hundred higher. Subtracting 100 from a ROUND ID gives the
	/// DIA entry with the same colour and rarity: PP_MAT_ROUND_GREEN_R, 30813, minus 100 is 30713,
	/// PP_MAT_DIA_GREEN_R.
	/// </summary>
	public const int PP_MAT_ROUND_RED_C = 30801;
	public const int PP_MAT_ROUND_RED_UC = 30802;
	public const int PP_MAT_ROUND_RED_R = 30803;
	public const int PP_MAT_ROUND_RED_SR = 30804;
	public const int PP_MAT_ROUND_RED_SSR = 30805;
	public const int PP_MAT_ROUND_GREEN_C = 30811;
	public const int PP_MAT_ROUND_GREEN_UC = 30812;
	public const int PP_MAT_ROUND_GREEN_R = 30813;
	public const int PP_MAT_ROUND_GREEN_SR = 30814;
	public const int PP_MAT_ROUND_GREEN_SSR = 30815;
	public const int PP_MAT_ROUND_BLUE_C = 30821;
	public const int PP_MAT_ROUND_BLUE_UC = 30822;
	public const int PP_MAT_ROUND_BLUE_R = 30823;
	public const int PP_MAT_ROUND_BLUE_SR = 30824;
	public const int PP_MAT_ROUND_BLUE_SSR = 30825;
	public const int PP_MAT_ROUND_ORANGE_C = 30831;
	public const int PP_MAT_ROUND_ORANGE_UC = 30832;
	public const int PP_MAT_ROUND_ORANGE_R = 30833;
	public const int PP_MAT_ROUND_ORANGE_SR = 30834;
	public const int PP_MAT_ROUND_ORANGE_SSR = 30835;
	public const int PP_MAT_ROUND_PURPLE_C = 30841;
	public const int PP_MAT_ROUND_PURPLE_UC = 30842;
	public const int PP_MAT_ROUND_PURPLE_R = 30843;
	public const int PP_MAT_ROUND_PURPLE_SR = 30844;
	public const int PP_MAT_ROUND_PURPLE_SSR = 30845;
	/// <summary>
	/// For every SMART entry, id / 100 is 309 under integer division. In the same way, id / 100
	/// gives the family for any grid entry, (id / 10) % 10 the colour and id % 10 the rarity.
	/// </summary>
	public const int PP_MAT_SMART_RED_C = 30901;
	public const int PP_MAT_SMART_RED_UC = 30902;
	public const int PP_MAT_SMART_RED_R = 30903;
	public const int PP_MAT_SMART_RED_SR = 30904;
	public const int PP_MAT_SMART_RED_SSR = 30905;
	public const int PP_MAT_SMART_GREEN_C = 30911;
	public const int PP_MAT_SMART_GREEN_UC = 30912;
	public const int PP_MAT_SMART_GREEN_R = 30913;
	public const int PP_MAT_SMART_GREEN_SR = 30914;
	public const int PP_MAT_SMART_GREEN_SSR = 30915;
	public const int PP_MAT_SMART_BLUE_C = 30921;
	public const int PP_MAT_SMART_BLUE_UC = 30922;
	public const int PP_MAT_SMART_BLUE_R = 30923;
	public const int PP_MAT_SMART_BLUE_SR = 30924;
	public const int PP_MAT_SMART_BLUE_SSR = 30925;
	public const int PP_MAT_SMART_ORANGE_C = 30931;
	public const int PP_MAT_SMART_ORANGE_UC = 30932;
	public const int PP_MAT_SMART_ORANGE_R = 30933;
	public const int PP_MAT_SMART_ORANGE_SR = 30934;
	public const int PP_MAT_SMART_ORANGE_SSR = 30935;
	public const int PP_MAT_SMART_PURPLE_C = 30941;
	public const int PP_MAT_SMART_PURPLE_UC = 30942;
	public const int PP_MAT_SMART_PURPLE_R = 30943;
	public const int PP_MAT_SMART_PURPLE_SR = 30944;
	public const int PP_MAT_SMART_PURPLE_SSR = 30945;
	/// <summary>
	/// SQUARE starts at 31001, so the grid crosses from 30xxx into 31xxx here. Splitting families
	/// by the thousands digit would put SQUARE and TEAR together, so the family comes from id / 100
	/// instead.
	/// </summary>
	public const int PP_MAT_SQUARE_RED_C = 31001;
	public const int PP_MAT_SQUARE_RED_UC = 31002;
	public const int PP_MAT_SQUARE_RED_R = 31003;
	public const int PP_MAT_SQUARE_RED_SR = 31004;
	public const int PP_MAT_SQUARE_RED_SSR = 31005;
	public const int PP_MAT_SQUARE_GREEN_C = 31011;
	public const int PP_MAT_SQUARE_GREEN_UC = 31012;
	public const int PP_MAT_SQUARE_GREEN_R = 31013;
	public const int PP_MAT_SQUARE_GREEN_SR = 31014;
	public const int PP_MAT_SQUARE_GREEN_SSR = 31015;
	public const int PP_MAT_SQUARE_BLUE_C = 31021;
	public const int PP_MAT_SQUARE_BLUE_UC = 31022;
	public const int PP_MAT_SQUARE_BLUE_R = 31023;
	public const int PP_MAT_SQUARE_BLUE_SR = 31024;
	public const int PP_MAT_SQUARE_BLUE_SSR = 31025;
	public const int PP_MAT_SQUARE_ORANGE_C = 31031;
	public const int PP_MAT_SQUARE_ORANGE_UC = 31032;
	public const int PP_MAT_SQUARE_ORANGE_R = 31033;
	public const int PP_MAT_SQUARE_ORANGE_SR = 31034;
	public const int PP_MAT_SQUARE_ORANGE_SSR = 31035;
	public const int PP_MAT_SQUARE_PURPLE_C = 31041;
	public const int PP_MAT_SQUARE_PURPLE_UC = 31042;
	public const int PP_MAT_SQUARE_PURPLE_R = 31043;
	public const int PP_MAT_SQUARE_PURPLE_SR = 31044;
	public const int PP_MAT_SQUARE_PURPLE_SSR = 31045;
	/// <summary>
	/// TEAR is the last family in the grid, and PP_MAT_TEAR_PURPLE_SSR at 31145 is the grid's
	/// highest value. Every grid entry lies between 30701 and 31145 inclusive.
	/// </summary>
	public const int PP_MAT_TEAR_RED_C = 31101;
	public const int PP_MAT_TEAR_RED_UC = 31102;
	public const int PP_MAT_TEAR_RED_R = 31103;
	public const int PP_MAT_TEAR_RED_SR = 31104;
	public const int PP_MAT_TEAR_RED_SSR = 31105;
	public const int PP_MAT_TEAR_GREEN_C = 31111;
	public const int PP_MAT_TEAR_GREEN_UC = 31112;
	public const int PP_MAT_TEAR_GREEN_R = 31113;
	public const int PP_MAT_TEAR_GREEN_SR = 31114;
	public const int PP_MAT_TEAR_GREEN_SSR = 31115;
	public const int PP_MAT_TEAR_BLUE_C = 31121;
	public const int PP_MAT_TEAR_BLUE_UC = 31122;
	public const int PP_MAT_TEAR_BLUE_R = 31123;
	public const int PP_MAT_TEAR_BLUE_SR = 31124;
	public const int PP_MAT_TEAR_BLUE_SSR = 31125;
	public const int PP_MAT_TEAR_ORANGE_C = 31131;
	public const int PP_MAT_TEAR_ORANGE_UC = 31132;
	public const int PP_MAT_TEAR_ORANGE_R = 31133;
	public const int PP_MAT_TEAR_ORANGE_SR = 31134;
	public const int PP_MAT_TEAR_ORANGE_SSR = 31135;
	public const int PP_MAT_TEAR_PURPLE_C = 31141;
	public const int PP_MAT_TEAR_PURPLE_UC = 31142;
	public const int PP_MAT_TEAR_PURPLE_R = 31143;
	public const int PP_MAT_TEAR_PURPLE_SR = 31144;
	public const int PP_MAT_TEAR_PURPLE_SSR = 31145;
	/// <summary>
	/// At 31200 this entry lies outside the grid. The grid arithmetic gives family 312, colour 0
	/// and rarity 0, and no grid entry has rarity 0. The range check 30701 &lt;= id &lt;= 31145
	/// leaves it out, but id / 100 alone would take it for a sixth family.
	/// </summary>
	public const int PP_MAT_RANKUP = 31200;
}

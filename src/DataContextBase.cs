/*
 * Declares plain data holders with no logic. SSvQuestDropBaseData is one drop row of grouped
 * fields. DataContextBase holds one array, object or int-keyed dictionary for each kind of base
 * data. ABDef.tag lists fixed tag strings. Nothing here fills or reads the fields.
 */
using System.Collections.Generic;

/// <summary>
/// Fields that share a suffix form one group. Groups 1 to 4 each have box, type, id and num, while
/// the _c group has only type, id and num.
/// </summary>
public class SSvQuestDropBaseData
{
	public int qid;
	public int box1;
	public int type1;
	public int id1;
	public int num1;
	public int box2;
	public int type2;
	public int id2;
	public int num2;
	public int box3;
	public int type3;
	public int id3;
	public int num3;
	public int box4;
	public int type4;
	public int id4;
	public int num4;
	public int type_c;
	public int id_c;
	public int num_c;
}

/// <summary>
/// Every field except the two skill_finisher_captain dictionaries starts null and stays null until
/// assigned, so readers must expect null for any table that was not set.
/// </summary>
public class DataContextBase
{
	// 味方キャラクター系
	public SSvUnitBaseData[] unit;
	public SSvCaptainBaseData[] captain;
	public SSvUnitAttributeBaseData[] unit_attr;

	public SSvSupportBaseData[]			support;			//	サポートデータ
	public SSvReinforceCardBaseData[]	rein_card;

	public SSvSkillUnitBaseData[] skill_unit;
	public SSvSkillMindBaseData[] skill_mind;
	public SSvSkillLeaderBaseData[] skill_leader;
	public SSvSkillFinisherBaseData[] skill_finisher;
	/// <summary>
	/// The normal, omega and crossomega finisher tables share one row type, so only the field read
	/// tells them apart.
	/// </summary>
	public SSvSkillFinisherBaseData[] skill_finisher_omega;
	public SSvSkillFinisherBaseData[] skill_finisher_crossomega;
	public SSvSkillCaptainBaseData[] skill_captain;
	public SSvSkillSupportBaseData[] skill_support;
	public SSvSkillExperienceBaseData[] skill_exp;
	public SSvSkillGekitaiBonusBaseData[] skill_gekitai;

	public SSvRemodelGrowthBaseData[] remodel_growth;
	public SSvRemodelBonusBaseData[] remodel_bonus;
	public SSvRemodelCostBaseData[] remodel_cost;

	public SSvPartsBaseData[] parts;

	public SSvPilotChipBaseData[] pilot_chip;
	public SSvPilotChipDetailBaseData[] pilot_chip_detail;

	public SSvQuestBaseData[] quest;
	public SSvQuestStoryBaseData[] quest_story;
	public SSvQuestRankBaseData[] quest_rank;
	public SSvQuestDropBaseData[] quest_drop;
	public SSvQuestBonusBaseData[] quest_bonus;

	public SSvDramaBaseData[] drama;

	public SSvBattleMapchipBaseData[] mapchip;

	public SSvBattleMapsetBaseData[] mapset;

	public SSvMessageTitleBaseData[] msg_title_base;
	public SSvMessageSerifBaseData[] msg_serif_base;

	/// <summary>
	/// card_exp holds a single object, not an array like the fields around it.
	/// </summary>
	public SSvCardExpBaseData card_exp;
	public SSvUserRankBaseData[] user_rank;

	public SSvBannerBaseData[] banner;

	public SSvMissionBaseData[] missionBase;

	public SSvMissionPremiumBaseData[] missionPremiumBase;

	public SSvSakabaBaseData[] sakaba;

	public SSvSocialAchievementBaseData[] social_achievement;

	public SSvCampaignBaseData[] campaign;

	public SSvSpGuestBaseData[] sp_guest;

	public SSvTelopMessageBaseData[] telop;

	public SSvQuestCat1BaseData[] quest_cat;

	public SSvItemBaseData[] item_base;

	public SSvStageBaseData[] stage_base;

	public SSvCombineEvolveBaseData[] combine_evolve;
	public SSvCombineEvolveCostBaseData[] combine_cost;

	public SSvCombineEnergyBaseData[] combine_energy;

	public SSvQuestSeihaBaseData[] quest_domination;

	public SSvHelpBaseData[] help_base;

	public SSvUnitRoleBalanceBaseData[] role_balance;

	public SSvTwitterBaseData[] twitter_base;

	public SSvQuestScenarioBaseData[] scenario_base;

	// エタニティーアリーナ用
	public SSvSkillFinisherArenaBaseData[] skill_finisher_arena;
	public SSvSkillCaptainArenaBaseData[] skill_captain_arena;
	/// <summary>
	/// The omega and crossomega arena finisher tables use the same row type as
	/// skill_finisher_arena.
	/// </summary>
	public SSvSkillFinisherArenaBaseData[] skill_finisher_omega_arena;
	public SSvSkillFinisherArenaBaseData[] skill_finisher_crossomega_arena;
	public SSvSkillMindArenaBaseData[] skill_mind_arena;
	/// <summary>
	/// The arena unit skill table uses the non-arena row type SSvSkillUnitBaseData, unlike most
	/// arena tables here.
	/// </summary>
	public SSvSkillUnitBaseData[]  skill_unit_arena;
	public SSvUnitRoleBalanceArenaBaseData[] role_balance_arena;
	public SSvArenaRensyoBonusBaseData[] arena_rensho_bonus;
	public SSvArenaPartsBaseData[] arena_parts;
	public SSvArenaPartsMainBaseData[] arena_parts_main;
	public UnitParamArenaBaseData[] unit_arena_param;
	public SSvQuestArenaSeihaBaseData[] arena_seiha_quest_base;

	public SSvMessageGekitaiBaseData[]	msg_gekitai_base;

	public SSvQuestUnitBaseData[] unit_quest_base;

	public SSvGuildRecommendTitleBaseData[] recommend_title;

	public SSvGuildGradeBaseData[] guild_grade;

	public SSvMultiBossAppearBaseData[] multi_boss;

	public SSvItemConvertBaseData[] item_convert;

	public SSvSortFilterBaseData[] sort_filter;

	/// <summary>
	/// Reading a missing key through the indexer of these int-keyed dictionaries throws
	/// KeyNotFoundException, so a lookup that may miss needs TryGetValue or ContainsKey.
	/// </summary>
	public Dictionary<int, SSvMessageFilterCategoryBaseData> msg_filter_category;

	public Dictionary<int, SSvMessageFilterEffectBaseData> msg_filter_effect;

	/// <summary>
	/// All three cross omega dictionaries share one row type, so only the field name says which
	/// index a lookup goes through.
	/// </summary>
	public Dictionary<int, SSvCrossomegaEvolveBaseData> cross_omega_evolve_base_dic;
	public Dictionary<int, SSvCrossomegaEvolveBaseData> cross_omega_evolve_material_dic;
	public Dictionary<int, SSvCrossomegaEvolveBaseData> cross_omega_evolve_evolve_dic;

	/// <summary>
	/// Unlike every other field, these two start as empty dictionaries, so code can add to them or
	/// look them up without a null check.
	/// </summary>
	public Dictionary<int, SSvSkillFinisherCaptainBaseData> skill_finisher_captain = new Dictionary<int, SSvSkillFinisherCaptainBaseData>();
	public Dictionary<int, SSvSkillFinisherCaptainArenaBaseData> skill_finisher_captain_arena = new Dictionary<int, SSvSkillFinisherCaptainArenaBaseData>();
}

public class ABDef
{
	public class tag
	{
		/// <summary>
		/// Each constant's value equals its own name, so a constant can stand in directly wherever
		/// that tag string is compared.
		/// </summary>
		public const string battle_data = "battle_data";
		public const string buff_common_effect = "buff_common_effect";
		public const string chara_common_effect = "chara_common_effect";
		public const string first_data = "first_data";
		public const string Fonts = "Fonts";
		public const string game_common_effect = "game_common_effect";
		public const string mind_common_effect = "mind_common_effect";
		public const string shader = "shader";
		public const string tips = "tips";
	}
}

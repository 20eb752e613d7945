/// <summary>
/// Bundles the main base-data download: two version strings, fifty table arrays and one card_exp
/// object, with every array left null by the constructor. ParseResponse builds its enumerator from
/// ParseClass_GameGetBaseDataResponse with the dictionary and this object. It advances that
/// enumerator once for each step its own caller takes. On an exception it calls SetException and
/// stops, so the caller never sees the throw. The narrower GameGetBaseData*Response classes follow
/// the same pattern.
/// </summary>
public class GameGetBaseDataResponse : ServerWebResponse
{
	/// <summary>
	/// Starts as string.Empty rather than null, so it can be compared or printed before parsing
	/// without a null check.
	/// </summary>
	public string sv_data_ver;

	public string cl_data_ver;

	public SSvUnitAttributeBaseData[] unit_attr;

	public SSvCaptainBaseData[] captain;

	public SSvSupportBaseData[] support;

	public SSvReinforceCardBaseData[] rein_card;

	public SSvRemodelGrowthBaseData[] remodel_growth;

	public SSvRemodelBonusBaseData[] remodel_bonus;

	public SSvRemodelCostBaseData[] remodel_cost;

	public SSvPartsBaseData[] parts;

	public SSvPilotChipBaseData[] pilot_chip;

	public SSvPilotChipDetailBaseData[] pilot_chip_detail;

	public SSvQuestStoryBaseData[] quest_story;

	public SSvQuestRankBaseData[] quest_rank;

	public SSvQuestSeihaBaseData[] quest_seiha;

	public SSvQuestScenarioBaseData[] quest_scenario;

	public SSvSpGuestBaseData[] sp_guest;

	public SSvCampaignBaseData[] campaign;

	public SSvBattleMapchipBaseData[] mapchip;

	public SSvBattleMapsetBaseData[] mapset;

	public SSvMessageTitleBaseData[] msg_title_base;

	public SSvMessageSerifBaseData[] msg_serif_base;

	/// <summary>
	/// This is the only table that is not an array: a single object that holds three arrays.
	/// </summary>
	public SSvCardExpBaseData card_exp;

	public SSvUserRankBaseData[] user_rank;

	public SSvBannerBaseData[] banner;

	public SSvTelopMessageBaseData[] telop_json;

	public SSvMissionPremiumBaseData[] mission_premium;

	public SSvSakabaBaseData[] sakaba;

	public SSvSocialAchievementBaseData[] social_achievement;

	public SSvItemBaseData[] item;

	public SSvQuestCat1BaseData[] quest_cat;

	public SSvStageBaseData[] stage;

	public SSvCombineEvolveBaseData[] combine_evolve;

	public SSvCombineEvolveCostBaseData[] combine_evolve_cost;

	public SSvCombineEnergyBaseData[] combine_energy;

	public SSvHelpBaseData[] help;

	public SSvArenaRensyoBonusBaseData[] arena_bonus;

	public SSvUnitRoleBalanceBaseData[] role_balance;

	public SSvUnitRoleBalanceArenaBaseData[] role_balance_arena;

	public SSvTwitterBaseData[] twitter;

	public SSvArenaPartsBaseData[] arena_parts;

	public SSvQuestArenaSeihaBaseData[] quest_arena_seiha;

	public SSvArenaPartsMainBaseData[] arena_parts_main;

	public SSvMessageGekitaiBaseData[] msg_gekitai_base;

	public SSvGuildRecommendTitleBaseData[] recommend_title;

	public SSvGuildGradeBaseData[] guild_grade;

	public SSvMultiBossAppearBaseData[] multi_boss_appear;

	public SSvItemConvertBaseData[] item_convert;

	public SSvSortFilterBaseData[] sort_filter;

	public SSvMessageFilterCategoryBaseData[] msg_filter_category;

	public SSvMessageFilterEffectBaseData[] msg_filter_effect;

	public SSvCrossomegaCombinationBaseData[] crossomega_combi;

	public SSvCrossomegaEvolveBaseData[] crossomega_evolve;

	public GameGetBaseDataResponse()
	{
		sv_data_ver = string.Empty;
		cl_data_ver = string.Empty;
		// Tables start null, not empty, so code reading a table the helper did not set must test
		// for null.
		unit_attr = null;
		captain = null;
		support = null;
		rein_card = null;
		remodel_growth = null;
		remodel_bonus = null;
		remodel_cost = null;
		parts = null;
		pilot_chip = null;
		pilot_chip_detail = null;
		quest_story = null;
		quest_rank = null;
		quest_seiha = null;
		quest_scenario = null;
		sp_guest = null;
		campaign = null;
		mapchip = null;
		mapset = null;
		msg_title_base = null;
		msg_serif_base = null;
		// Allocated eagerly, so card_exp is non-null even if the helper never assigns it, though
		// its own three arrays still start null.
		card_exp = new SSvCardExpBaseData();
		user_rank = null;
		banner = null;
		telop_json = null;
		mission_premium = null;
		sakaba = null;
		social_achievement = null;
		item = null;
		quest_cat = null;
		stage = null;
		combine_evolve = null;
		combine_evolve_cost = null;
		combine_energy = null;
		help = null;
		arena_bonus = null;
		role_balance = null;
		role_balance_arena = null;
		twitter = null;
		arena_parts = null;
		quest_arena_seiha = null;
		arena_parts_main = null;
		msg_gekitai_base = null;
		recommend_title = null;
		guild_grade = null;
		multi_boss_appear = null;
		item_convert = null;
		sort_filter = null;
		msg_filter_category = null;
		msg_filter_effect = null;
		crossomega_combi = null;
		crossomega_evolve = null;
		// __type is inherited from ServerWebResponse, and each response class sets its own tag
		// string there.
		__type = "GameGetBaseData";
	}

	public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
	{
		System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameGetBaseDataResponse(dictionary, this);
		while (true)
		{
			try
			{
				// The try wraps only MoveNext because C# does not allow yield return inside a try
				// block with a catch clause.
				if (!en.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception exception)
			{
				// After recording the exception the loop ends, so the end of the enumeration alone
				// does not tell failure from success.
				SetException(exception);
				break;
			}
			// Yields en itself, not en.Current, so any value the helper yields is not passed on.
			yield return en;
		}
	}
}

/*
 * Holds the game's master data tables as static state and answers lookups against them. Most table
 * properties forward to the info reference, which IsDummy points at either infoDB or infoDummy.
 * Some tables always use infoDB whatever the mode. Setters for unit, captain, support, quest,
 * quest_domination and combine_evolve also rebuild id-keyed dictionaries, and the matching Get
 * methods read those dictionaries; the other lookups scan arrays in order and return the first
 * match. Tables must be assigned before lookups run; a missing table or unmatched id usually
 * yields null and a call to notFoundMessage. The rest converts owned units, captains and supports
 * to and from card objects, unpacks column-packed rows by reflection, and turns codes into display
 * text.
 */
using System;
using System.Collections.Generic;
using Heaven.Linq;

public class DataContext
{
	public static string svDataVer; //서버데이타.버전
	public static string clDataVer; //클라데이타.버전

	/// <summary>
	/// Field initializers run before the static constructor body, so this reads infoDB while it is
	/// still null; the constructor has to repoint it. Every info-based property reads through this
	/// reference.
	/// </summary>
	static DataContextBase info = infoDB;
	/// <summary>
	/// Mirrors which set info points to; only the IsDummy setter changes it.
	/// </summary>
	static bool isDummy = false;

	//다이렉션
	static Dictionary<int,SSvUnitBaseData>       unitDir          = new Dictionary<int,SSvUnitBaseData>();
	/// <summary>
	/// These id indexes, together with unitDir above, are shared by both data sets and are rebuilt
	/// only by the matching property setters. Toggling IsDummy does not rebuild them, so lookups
	/// keep seeing rows from whichever set was last assigned.
	/// </summary>
	static Dictionary<int,SSvCaptainBaseData>    captainDir       = new Dictionary<int, SSvCaptainBaseData>();
	static Dictionary<int,SSvSupportBaseData>    supportDir       = new Dictionary<int, SSvSupportBaseData>();
	static Dictionary<int,SSvQuestBaseData>      questDir         = new Dictionary<int, SSvQuestBaseData>();
	static Dictionary<int,SSvQuestSeihaBaseData> dominationDir         = new Dictionary<int, SSvQuestSeihaBaseData>();
	/// <summary>
	/// Filled from infoDB.combine_evolve, so unlike the other indexes it never follows dummy mode.
	/// </summary>
	static Dictionary<int,SSvCombineEvolveBaseData> combineEvolveDir         = new Dictionary<int, SSvCombineEvolveBaseData>();

	/// <summary>
	/// Public flags and a callback held here for other code; nothing in this class reads them.
	/// </summary>
	public static bool IsShowNoahBanner;
	public static bool IsEnableChat = true;
	public static Action awardUpdateDelegate;

	/// <summary>
	/// Creates both data sets once, before the first use of any static member of the class.
	/// </summary>
	static DataContext()
	{
		infoDB = new DataContextBase();
		infoDummy = new DataContextBase();
		// Needed because the initializer for info ran while infoDB was still null; without it,
		// every forwarding property would dereference null until IsDummy was set.
		info = infoDB;
	}

	/// <summary>
	/// The DB set also backs the properties that bypass info, so it receives those tables even
	/// while dummy mode is on.
	/// </summary>
	static public DataContextBase infoDB { get; private set; }
	static public DataContextBase infoDummy { get; private set; }

	/// <summary>
	/// Setting true routes every info-based property to infoDummy, and false routes them back to
	/// infoDB. The swap copies nothing between sets, so each set must be filled on its own.
	/// </summary>
	static public bool IsDummy
	{
		get {	return isDummy;	}
		set
		{
			isDummy = value;
			if ( isDummy )
			{
				info = infoDummy;
			}
			else
			{
				info = infoDB;
			}
		}
	}
	//●//ユニット
	static public SSvUnitBaseData[] unit
	{
		get { return info.unit;	}
		// Stores the array on the current set, then rebuilds unitDir from it. Clearing first means
		// a null assignment leaves an empty index, after which GetUnitBaseData returns null for
		// every id. Dictionary.Add throws ArgumentException on a repeated id, so ids must be
		// unique, and a throw leaves the index only partly filled.
		set
		{
			info.unit = value;
			unitDir.Clear();
			if (info.unit == null ) return ;
			foreach ( var unitData in info.unit )
			{
			    unitDir.Add(unitData.id, unitData);
			}
		}
	}

	//●//キャプテン
	static public SSvCaptainBaseData[] captain
	{
		get	{	return info.captain;} //スタティック変数   info.captain;　取得
		// Same rebuild as unit: captainDir is cleared and refilled by id. It feeds
		// GetCaptainBaseData, IsCaptainBaseData and the IsExist...BattleShipAction checks.
		set
		{
			info.captain = value;//info.captain;←ここに入力
			captainDir.Clear();

			if ( info.captain == null ) return ;
			foreach ( var captainData in info.captain )
			{
				captainDir.Add( captainData.id , captainData );
			}
		}
	}
    /// <summary>
    /// No index is built; GetUnitAttributeBaseData scans this array row by row.
    /// </summary>
    static public SSvUnitAttributeBaseData[] unit_attr
	{
		get {	return info.unit_attr;	}
		set {	info.unit_attr = value;	}
	}

	//●//サポート
	static public SSvSupportBaseData[] support
	{
		get	{	return info.support;	}
		// Rebuilds supportDir for GetSupportBaseData; a repeated id throws from Dictionary.Add.
		set
		{
			info.support = value;
			supportDir.Clear();

			if ( info.support == null ) return ;
			foreach ( var supportData in info.support )
			{
				supportDir.Add( supportData.id , supportData );
			}
		}
	}

	//●//リインフォースカード
	static public SSvReinforceCardBaseData[] rein_card
	{
		get	{	return info.rein_card;	}
		set	{	info.rein_card = value;	}
	}

	//●//スキル全般
	static public SSvSkillUnitBaseData[]		skill_unit		{	get {	return info.skill_unit;			}	set {	info.skill_unit = value;		} }
	/// <summary>
	/// None of the skill tables have an index. The Get...BaseData methods below scan them in order,
	/// so the first row with a matching id wins when ids repeat.
	/// </summary>
	static public SSvSkillMindBaseData[]		skill_mind		{	get {	return info.skill_mind;			}	set {	info.skill_mind = value;		} }
	static public SSvSkillLeaderBaseData[]		skill_leader	{	get {	return info.skill_leader;		}	set {	info.skill_leader = value;		} }
	static public SSvSkillFinisherBaseData[]	skill_finisher	{	get {	return info.skill_finisher;		}	set {	info.skill_finisher = value;	} }
	static public SSvSkillFinisherBaseData[]	skill_finisher_omega	{	get {	return info.skill_finisher_omega;		}	set {	info.skill_finisher_omega = value;	} }
	static public SSvSkillCaptainBaseData[]		skill_captain	{	get {	return info.skill_captain;		}	set {	info.skill_captain = value;		} }
	static public SSvSkillSupportBaseData[]		skill_support	{	get {	return info.skill_support;		}	set {	info.skill_support = value;		} }
	/// <summary>
	/// Unlike its neighbours, skill_exp always reads and writes infoDB, so dummy mode never hides
	/// or replaces it.
	/// </summary>
	static public SSvSkillExperienceBaseData[]	skill_exp	{	get {	return infoDB.skill_exp;		}	set {	infoDB.skill_exp = value;	}				  }

	static public SSvSkillGekitaiBonusBaseData[] skill_gekitai	{	get {	return info.skill_gekitai;		}	set {	info.skill_gekitai = value;	} }

	//●//リモデル
	static public SSvRemodelGrowthBaseData[]	remodel_growth	{	get	{	return info.remodel_growth;		}	set	{	info.remodel_growth = value;	} }
	static public SSvRemodelBonusBaseData[]		remodel_bonus	{	get	{	return info.remodel_bonus;		}	set	{	info.remodel_bonus = value;		} }
	static public SSvRemodelCostBaseData[]		remodel_cost	{	get	{	return info.remodel_cost;		}	set	{	info.remodel_cost = value;		} }

	//●//V型パーツ
	static public SSvPartsBaseData[]			parts	{	get {	return info.parts;			}	set {	info.parts = value;		} }

	//パイロットチップ
	static public SSvPilotChipBaseData[] pilot_chip {	get {	return info.pilot_chip;			}	set {	info.pilot_chip = value;		} }
	static public SSvPilotChipDetailBaseData[] pilot_chip_detail {	get {	return info.pilot_chip_detail;			}	set {	info.pilot_chip_detail = value;		} }
	
	//●//ロール別調整数値
	static public SSvUnitRoleBalanceBaseData[]	role_balance	{	get {	return info.role_balance;		}	set {	info.role_balance = value;		} }

	//●//スキル全般(対戦)
	static public SSvSkillFinisherArenaBaseData[]	skill_finisher_arena	{	get {	return info.skill_finisher_arena;		}	set {	info.skill_finisher_arena = value;		}	}
	static public SSvSkillCaptainArenaBaseData[]	skill_captain_arena		{	get {	return info.skill_captain_arena;		}	set	{	info.skill_captain_arena = value;			}	}
	static public SSvSkillFinisherArenaBaseData[]	skill_finisher_omega_arena	{	get {	return info.skill_finisher_omega_arena;		}	set {	info.skill_finisher_omega_arena = value;		}	}
	static public SSvSkillMindArenaBaseData[]		skill_mind_arena		{	get {	return info.skill_mind_arena;			}	set {	info.skill_mind_arena = value;		} }

	/// <summary>
	/// The finisher-captain tables are dictionaries keyed by finisher skill id.
	/// IsExistBattleShipAction and IsExistArenaBattleShipAction check them.
	/// </summary>
	static public Dictionary<int, SSvSkillFinisherCaptainBaseData>	skill_finisher_captain	{	get {	return info.skill_finisher_captain;		}	set {	info.skill_finisher_captain = value;		}	}
	static public Dictionary<int, SSvSkillFinisherCaptainArenaBaseData>	skill_finisher_captain_arena	{	get {	return info.skill_finisher_captain_arena;	}	set {	info.skill_finisher_captain_arena = value;	}	}

	//クロスオメガ
	static public SSvSkillFinisherBaseData[] skill_finisher_crossomega	{	get {	return info.skill_finisher_crossomega;		}	set {	info.skill_finisher_crossomega = value;	} }
	static public SSvSkillFinisherArenaBaseData[] skill_finisher_crossomega_arena	{	get {	return info.skill_finisher_crossomega_arena;		}	set {	info.skill_finisher_crossomega_arena = value;	} }
	
	//●//ユニット対戦値
	static public SSvSkillUnitBaseData[] skill_unit_arena 			{	get {	return info.skill_unit_arena;		}	set {	info.skill_unit_arena = value;		}	}
	static public SSvUnitRoleBalanceArenaBaseData[] role_balance_arena {	get {	return info.role_balance_arena;		}	set {	info.role_balance_arena = value;	}	}
	static public SSvArenaRensyoBonusBaseData[] arena_rensho_bonus {	get {	return info.arena_rensho_bonus;		}	set {	info.arena_rensho_bonus = value;	}	}

	//●//V型パーツ
	static public SSvArenaPartsBaseData[]		arena_parts	{	get {	return info.arena_parts;			}	set {	info.arena_parts = value;		} }
	static public SSvArenaPartsMainBaseData[]	arena_parts_main	{	get {	return info.arena_parts_main;			}	set {	info.arena_parts_main = value;		} }
	/// <summary>
	/// Exposed as arena_unit_base but stored as unit_arena_param. ForceConvertBaseDataUnitArena
	/// produces arrays of this element type.
	/// </summary>
	static public UnitParamArenaBaseData[] arena_unit_base {	get {	return info.unit_arena_param;	}	set {	info.unit_arena_param = value;		} }

	//●//ツイッターベース
	static public SSvTwitterBaseData[] twitter_base	{	get {	return info.twitter_base;		}	set {	info.twitter_base = value;		} }
	
	//●//クエストコンバート
	static public SSvQuestBaseData[] quest
	{
		get { return info.quest;	}
		// Rebuilds questDir. GetQuestBaseData looks ids up in it, and GetQuestSeihaBaseData uses
		// its being empty as an early exit.
		set
		{
			info.quest = value;
			questDir.Clear();

			if ( info.quest == null ) return ;
			foreach ( var questData in info.quest )
			{
				questDir.Add( questData.id , questData );
			}
		}
	}
	
	//●//クエスト支配値
	static public SSvQuestSeihaBaseData[] quest_domination
	{
		get { return info.quest_domination;	}
		// Same rebuild written as an index loop. dominationDir is keyed by each row's id, which
		// GetQuestSeihaBaseData looks up as a quest id.
		set
		{
			info.quest_domination = value;
			dominationDir.Clear();
			
			if ( info.quest_domination == null ) return ;
			for ( int questDataIdx = 0 ; questDataIdx < info.quest_domination.Length ; ++questDataIdx )
			{
				dominationDir.Add( info.quest_domination[questDataIdx].id , info.quest_domination[questDataIdx] );
			}
		}
	}

	static public SSvQuestStoryBaseData[] quest_story {	get {	return info.quest_story;		}	set {	info.quest_story = value;		} }
	static public SSvQuestRankBaseData[]  quest_rank  {	get {	return info.quest_rank;			}	set {	info.quest_rank = value;		} }
	static public SSvQuestDropBaseData[]  quest_drop  {	get {	return info.quest_drop;			}	set {	info.quest_drop = value;		} }
	static public SSvQuestBonusBaseData[] quest_bonus {	get {	return info.quest_bonus;		}	set {	info.quest_bonus = value;		} }
	static public SSvDramaBaseData[]      drama       {	get {	return info.drama;				}	set {	info.drama = value;				} }

	static public SSvBattleMapchipBaseData[]	mapchip	{	get {	return info.mapchip;	}	set {	info.mapchip = value;	}	}
	static public SSvBattleMapsetBaseData[]		mapset	{	get {	return info.mapset;		}	set {	info.mapset = value;	}	}

	//●//会話ベース
	static public SSvMessageTitleBaseData[] msg_title_base {	get {	return info.msg_title_base;	}	set {	info.msg_title_base = value;	}	}
	static public SSvMessageSerifBaseData[] msg_serif_base {	get {	return info.msg_serif_base;	}	set {	info.msg_serif_base = value;	}	}

	/// <summary>
	/// A single object rather than an array; it holds the little, normal and many level lists. Like
	/// user_rank below, it always lives on infoDB.
	/// </summary>
	static public SSvCardExpBaseData     card_exp  {	get {	return infoDB.card_exp;	}	set {	infoDB.card_exp = value;	}	}

	static public SSvUserRankBaseData	[]	user_rank	{	get {	return infoDB.user_rank;	}	set {	infoDB.user_rank = value;	}	}

	//●//バナー
	static public SSvBannerBaseData[] banner {	get {	return info.banner;	}	set {	info.banner = value;	}	}

	//●//ミッション
	static public SSvMissionBaseData[] missionBase	{	get {	return info.missionBase;	}	set {	info.missionBase = value;	}	}
	static public SSvMissionPremiumBaseData[] missionPremiumBase	{	get {	return info.missionPremiumBase;	}	set {	info.missionPremiumBase = value;	}	}

	//●//酒場関連

	static public SSvSakabaBaseData		[]	sakaba				{	get {	return info.sakaba;					}	set {	info.sakaba = value;					} }
	static public SSvSocialAchievementBaseData	[]	social_achievement	{	get {	return info.social_achievement;		}	set {	info.social_achievement = value;		} }

	// キャンペーン関係
	static public SSvCampaignBaseData []	campaign		{	get {	return info.campaign;		}	set {	info.campaign = value;		} }
	static public SSvSpGuestBaseData []		sp_guest		{	get {	return info.sp_guest;		}	set {	info.sp_guest = value;		} }

	static public SSvTelopMessageBaseData[] telop	{	get {	return info.telop;	}	set {	info.telop = value;	}	}
	static public SSvQuestCat1BaseData[] questCat	{	get	{	return info.quest_cat;	}	set {	info.quest_cat = value;	}	}

	//SSVアイテム
	static public SSvItemBaseData			[]	item_base				{	get	{	return infoDB.item_base;			}	set	{	infoDB.item_base = value;			} }
	/// <summary>
	/// item_base, stage_base and the combine tables below all bypass info and use infoDB, whatever
	/// IsDummy says.
	/// </summary>
	static public SSvStageBaseData			[]	stage_base				{	get	{	return infoDB.stage_base;			}	set	{	infoDB.stage_base = value;			} }
	/// <summary>
	/// The setter rebuilds combineEvolveDir from infoDB, so the index stays in step with the array
	/// even in dummy mode.
	/// </summary>
	static public SSvCombineEvolveBaseData		[]	combine_evolve	{ get {	return infoDB.combine_evolve; } set	{ infoDB.combine_evolve = value;
		combineEvolveDir.Clear();
		
		if ( infoDB.combine_evolve == null ) return ;
		foreach ( var combineData in infoDB.combine_evolve )
		{
			combineEvolveDir.Add( combineData.id , combineData );
		}
		}	}
	static public SSvCombineEvolveCostBaseData	[]	combine_cost	{ get {	return infoDB.combine_cost; } set	{ infoDB.combine_cost = value; } }
	static public SSvCombineEnergyBaseData		[]	combine_energy	{ get {	return infoDB.combine_energy; } set	{ infoDB.combine_energy = value; } }

	//シナリオ
	static public SSvQuestScenarioBaseData[] scenario_base	{	get {	return info.scenario_base;	}	set {	info.scenario_base = value;	}	}
	static public SSvHelpBaseData[] help_base	{	get {	return info.help_base;	}	set {	info.help_base = value;	}	}

	//支配値
	static public SSvQuestArenaSeihaBaseData[] arena_seiha_base	{	get {	return info.arena_seiha_quest_base;	}	set {	info.arena_seiha_quest_base = value;	}	}

	//撃滅メッセージ
	static public SSvMessageGekitaiBaseData[] msg_gekitai_base { get { return info.msg_gekitai_base;  } set { info.msg_gekitai_base = value; } }

	static public SSvQuestUnitBaseData[] unit_quest_base { get { return info.unit_quest_base;  } set { info.unit_quest_base = value; } }

	//ギルド
	//おすすめ
	static public SSvGuildRecommendTitleBaseData[] recommend_title { get { return info.recommend_title;	} set {	info.recommend_title = value;	} }
	//ギルド作成ランク解放
	static public SSvGuildGradeBaseData[] guild_grade	{ get { return info.guild_grade; } set { info.guild_grade = value; } }

	/// <summary>
	/// Capacity of the friend-request block list. The loops use it, and it equals the literal size
	/// of the array below.
	/// </summary>
	const int GUILD_FRIEND_REQUEST_NG_MAX = 100;
	/// <summary>
	/// Fixed slots where 0 marks a free slot. AddFriendRequestNGUser fills slots from the front, so
	/// used slots form an unbroken prefix.
	/// </summary>
	public static int[] guild_friend_request_ng_array = new int[100];
	//フレンドリクエストの送信がNGかどうか
	public static bool IsFriendRequestNGUser(int _user_id)
	{
		// Scans all slots. Because free slots hold 0, asking about id 0 returns true while any
		// slot is still free.
		foreach (int id in guild_friend_request_ng_array)
			if (id == _user_id)
				return true;
		return false;
	}
	//リストの初期化
	public static void ClearFriendRequestNGUser()
	{
		// Zeroes every slot, which returns the list to its empty state.
		for (int i = 0; i < GUILD_FRIEND_REQUEST_NG_MAX; ++i)
			guild_friend_request_ng_array[i] = 0;
	}
	public static void AddFriendRequestNGUser(int _user_id)
	{
		// Walks slots from the front. It stops without writing if the id is already present, and
		// otherwise writes into the first free slot. Used slots are contiguous, so reaching a 0
		// means the id is absent. When all 100 slots are taken, the id is silently dropped.
		for (int i = 0; i < GUILD_FRIEND_REQUEST_NG_MAX; ++i)
		{
			if (guild_friend_request_ng_array[i] == _user_id)
			{
				//同じのがはいっていたら入れない
				break;
			}
			if (guild_friend_request_ng_array[i] == 0)
			{
				guild_friend_request_ng_array[i] = _user_id;
				break;
			}
		}
	}

	//●//マルチミッション
	static public SSvMultiBossAppearBaseData[] multi_boss
	{
		get
		{
			return info.multi_boss;
		}
		set
		{
			info.multi_boss = value;
		}
	}
    //●//アイテムコンバート
    static public SSvItemConvertBaseData[] item_convert {
        // item_convert, sort_filter and the two message-filter dictionaries below all read and
        // write infoDB directly.
        get {
            return infoDB.item_convert;
        }
        set {
            infoDB.item_convert = value;
        }
    }
    static public SSvSortFilterBaseData[] sort_filter {
        get {
            return infoDB.sort_filter;
        }
        set {
            infoDB.sort_filter = value;
        }
    }

    static public Dictionary<int, SSvMessageFilterCategoryBaseData> msg_filter_category {
        get {
            return infoDB.msg_filter_category;
        }
        set {
            infoDB.msg_filter_category = value;
        }
    }
    static public Dictionary<int, SSvMessageFilterEffectBaseData> msg_filter_effect {
        get {
            return infoDB.msg_filter_effect;
        }
        set {
            infoDB.msg_filter_effect = value;
        }
    }

    #region method

    /// <summary>
    /// Builds a new dictionary by applying getKey to each element in array order. A repeated key
    /// makes Dictionary.Add throw, and a null target throws as the loop starts; for example, keys
    /// 3, 5, 3 fail on the third element.
    /// </summary>
    static public Dictionary<KEY_TYPE, VALUE_TYPE> ConvDictionary< KEY_TYPE, VALUE_TYPE >(
        Func<VALUE_TYPE, KEY_TYPE> getKey, VALUE_TYPE[] target
    ) {
        var rtn = new Dictionary<KEY_TYPE, VALUE_TYPE>(); 
        foreach ( var val in target )
        {
            rtn.Add( getKey(val), val );
        }
        return rtn;
    } 

	/// <summary>
	/// Formats the not-found text from the generic type name and the id. Every failed lookup below
	/// routes through here and passes its warning flag along.
	/// </summary>
	static void notFoundMessage<T>( int id , bool warning )
	{
		string errorMessage = string.Format("DataContext Error!:[{0}]: id({1}) data not found." , typeof(T) , id );
	}


	//●//機体データ取得
	static public SSvUnitBaseData GetUnitBaseData(int id , bool warning=false )
	{
		// An empty index means the setter has loaded no rows, so this returns null without calling
		// notFoundMessage. Only a miss against a loaded index is reported.
		if ( unitDir.Count == 0 ) return null ;

		SSvUnitBaseData unitBaseData = null;
		if ( unitDir.TryGetValue( id , out unitBaseData ) )
		{
			return unitBaseData ;
		}

		notFoundMessage<SSvUnitBaseData>(id, warning);
		
		return null ;
	}

	//●//キャプテンのチェック
	public static bool IsCaptainBaseData(int captain_base_index)
	{
		// Only tests whether the id is in captainDir; a miss is not reported.
		SSvCaptainBaseData captainBaseData = null;
		return captainDir.TryGetValue( captain_base_index , out captainBaseData );
	}
	/// <summary>
	/// パイロットのスキルリストを取得
	/// </summary>
	public static List<SSvPilotChipSkillBaseData> GetPilotSkilList( int chipId ) {
		// Copies pilot_chip_skill into a new list, so the FindAll result does not share storage
		// with the table. An empty table returns the empty copy.
		var skilList = new List<SSvPilotChipSkillBaseData>(pilot_chip_skill); 
		if ( skilList.Count < 1 ){ return skilList; }
		return skilList.FindAll( target => target.pilot_chip_id == chipId );
	}
	//●//キャプテン
	static public SSvCaptainBaseData GetCaptainBaseData(int captain_base_index, bool warning=false)
	{
		// Same index lookup as GetUnitBaseData, against captainDir.
		if ( captainDir.Count == 0 ) return null ;

		SSvCaptainBaseData captainBaseData = null;
		if( captainDir.TryGetValue( captain_base_index , out captainBaseData ) )
		{
			return captainBaseData ;
		}

		notFoundMessage<SSvCaptainBaseData>(captain_base_index , warning );
		
		return null ;
	}

	//●//ユニット属性
	static public SSvUnitAttributeBaseData GetUnitAttributeBaseData(int unit_attr_base_index , bool warning=false)
	{
		// A negative id skips the scan and goes straight to the not-found path. Otherwise the
		// first row whose id matches is returned.
		if ( unit_attr_base_index >= 0 && unit_attr != null )
		{
			for ( int i=0;i< unit_attr.Length;i++)
			{
				if ( unit_attr[i].id == unit_attr_base_index )
				{
					return unit_attr[i];
				}
			}
		}

		notFoundMessage<SSvUnitAttributeBaseData>(unit_attr_base_index , warning );
		
		return null ;
	}
	
	//●//サポート
	static public SSvSupportBaseData GetSupportBaseData( int support_base_index, bool warning=false )
	{
		// Same index lookup pattern, against supportDir.
		if ( supportDir.Count == 0 ) return null ;

		SSvSupportBaseData supportBaseData = null;
		if( supportDir.TryGetValue( support_base_index , out supportBaseData ) )
		{
			return supportBaseData ;
		}

		notFoundMessage<SSvSupportBaseData>(support_base_index , warning );

		return null ;
	}
	
	//スキル取得
	static public SSvSkillUnitBaseData GetSkillUnitBaseData( int skill_unit_base_index, bool warning=false )
	{
		// Linear scan of skill_unit. The same pattern repeats in the skill, remodel and
		// quest-story getters below: non-negative id, non-null table, first match wins, else
		// notFoundMessage.
		if ( skill_unit_base_index >= 0 && skill_unit != null )
		{
			for ( int cnt=0;cnt < skill_unit.Length;cnt++)
			{
				if ( skill_unit[cnt].id == skill_unit_base_index )
				{
					return skill_unit[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillUnitBaseData>(skill_unit_base_index , warning );
		return null ;
	}

    static public SSvSkillUnitBaseData SearchSkillUnit(int id, bool warning = false)
    {
        // Searches skill_unit first and skill_unit_arena second, so an id present in both resolves
        // to the skill_unit row. A null table in the pair is skipped. Unlike GetSkillUnitBaseData,
        // negative ids are not rejected.
        if (DataContext.skill_unit_arena == null && DataContext.skill_unit == null)
            return null;
        SSvSkillUnitBaseData[][] skill_mng = new SSvSkillUnitBaseData[][] { DataContext.skill_unit, DataContext.skill_unit_arena };

        foreach (var skill_unit in skill_mng)
        {
            if (skill_unit == null) continue;
            foreach (SSvSkillUnitBaseData data in skill_unit)
            {
                if (data.id != id) continue;
                return data;
            }
        }

        notFoundMessage<SSvSkillUnitBaseData>(id, warning);
        return null;
    }

	static public SSvSkillUnitBaseData GetSkillUnitArenaBaseData( int id, bool warning=false )
	{
		if ( id >= 0 && skill_unit_arena != null )
		{
			for ( int cnt=0;cnt < skill_unit_arena.Length;cnt++)
			{
				if ( skill_unit_arena[cnt].id == id )
				{
					return skill_unit_arena[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillUnitBaseData>(id , warning );
		return null ;
	}

	//スキル取得
	static public SSvSkillMindBaseData GetSkillMindBaseData( int skill_mind_base_index, bool warning=false )
	{
		if ( skill_mind_base_index >= 0 && skill_mind != null )
		{
			for ( int cnt=0;cnt < skill_mind.Length;cnt++)
			{
				if ( skill_mind[cnt].id == skill_mind_base_index )
				{
					return skill_mind[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillMindBaseData>(skill_mind_base_index , warning );
		return null ;
	}
	
	//スキル取得
	static public SSvSkillMindArenaBaseData GetSkillMindArenaBaseData( int id, bool warning=false )
	{
		if ( id >= 0 && skill_mind_arena != null )
		{
			for ( int cnt=0;cnt < skill_mind_arena.Length;cnt++)
			{
				if ( skill_mind_arena[cnt].id == id )
				{
					return skill_mind_arena[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillMindArenaBaseData>(id , warning );
		return null ;
	}

	//スキル取得
	static public SSvSkillLeaderBaseData GetSkillLeaderBaseData( int skill_leader_base_index, bool warning=false )
	{
		if ( skill_leader_base_index >= 0 && skill_leader != null )
		{
			for ( int cnt=0;cnt < skill_leader.Length;cnt++)
			{
				// Leader skills are matched on leader_skill_id rather than id.
				if ( skill_leader[cnt].leader_skill_id == skill_leader_base_index )
				{
					return skill_leader[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillLeaderBaseData>(skill_leader_base_index , warning );
		return null ;
	}
	
	//スキル取得
	static public SSvSkillFinisherBaseData GetSkillFinisherBaseData( int skill_finisher_base_index, bool warning=false )
	{
		if ( skill_finisher_base_index >= 0 && skill_finisher != null )
		{
			for ( int cnt=0;cnt < skill_finisher.Length;cnt++)
			{
				if ( skill_finisher[cnt].id == skill_finisher_base_index )
				{
					return skill_finisher[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillFinisherBaseData>(skill_finisher_base_index , warning );
		return null ;
	}

	static public SSvSkillFinisherBaseData GetSkillFinisherOmegaBaseData( int skill_finisher_base_index, bool warning=false )
	{
		if ( skill_finisher_base_index >= 0 && skill_finisher_omega != null )
		{
			for ( int cnt=0;cnt < skill_finisher_omega.Length;cnt++)
			{
				if ( skill_finisher_omega[cnt].id == skill_finisher_base_index )
				{
					return skill_finisher_omega[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillFinisherBaseData>(skill_finisher_base_index , warning );
		return null ;
	}

	//スキル取得
	static public SSvSkillFinisherBaseData GetSkillFinisherCombiBaseData( int skill_finisher_base_index, bool warning=false )
	{
		// Searches the skill_finisher_crossomega table.
		if ( skill_finisher_base_index >= 0 && skill_finisher_crossomega != null )
		{
			for ( int cnt=0;cnt < skill_finisher_crossomega.Length;cnt++)
			{
				if ( skill_finisher_crossomega[cnt].id == skill_finisher_base_index )
				{
					return skill_finisher_crossomega[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillFinisherBaseData>(skill_finisher_base_index , warning );
		return null ;
	}

	static public SSvSkillFinisherArenaBaseData GetSkillFinisherArenaBaseData( int id, bool warning=false )
	{
		if ( id >= 0 && skill_finisher_arena != null )
		{
			for ( int cnt=0;cnt < skill_finisher_arena.Length;cnt++)
			{
				if ( skill_finisher_arena[cnt].id == id )
				{
					return skill_finisher_arena[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillFinisherArenaBaseData>(id , warning );
		return null ;
	}


	static public SSvSkillFinisherArenaBaseData GetSkillFinisherOmegaArenaBaseData( int id, bool warning=false , bool isLog = true)
	{
		if ( id >= 0 && skill_finisher_omega_arena != null )
		{
			for ( int cnt=0;cnt < skill_finisher_omega_arena.Length;cnt++)
			{
				if ( skill_finisher_omega_arena[cnt].id == id )
				{
					return skill_finisher_omega_arena[cnt];
				}
			}
		}

		// With isLog false, a miss skips notFoundMessage entirely, whatever warning says.
		if (isLog)
		{
		notFoundMessage<SSvSkillFinisherArenaBaseData>(id , warning );
		}
		return null ;
	}

	//スキル取得
	static public SSvSkillFinisherArenaBaseData GetSkillFinisherCombiArenaBaseData( int id, bool warning=false, bool isLog = true  )
	{
		if ( id >= 0 && skill_finisher_crossomega_arena != null )
		{
			for ( int cnt=0;cnt < skill_finisher_crossomega_arena.Length;cnt++)
			{
				if ( skill_finisher_crossomega_arena[cnt].id == id )
				{
					return skill_finisher_crossomega_arena[cnt];
				}
			}
		}

		if (isLog)
		{
		notFoundMessage<SSvSkillFinisherArenaBaseData>(id , warning );
		}
		return null ;
	}
	//キャプテンスキル
	static public SSvSkillCaptainBaseData GetSkillCaptainBaseData( int skill_captain_base_index, bool warning=false )
	{
		if ( skill_captain_base_index >= 0 && skill_captain != null )
		{
			for ( int cnt=0;cnt < skill_captain.Length;cnt++)
			{
				if ( skill_captain[cnt].id == skill_captain_base_index )
				{
					return skill_captain[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillCaptainBaseData>(skill_captain_base_index , warning );
		return null ;
	}

	//ユニーク別に位置データ
	//キャプテンスキル（対戦)
	static public List<SSvSkillCaptainArenaBaseData> GetSkillCaptainArenaBaseDataMap( int skillId, int cellCntMax = 9 )
	{
		// Collects every row whose skill_id equals skillId, in table order. It returns an empty
		// list rather than null when the table is missing or empty. This matches on skill_id,
		// whereas GetSkillCaptainArenaBaseDataList matches on id.
		List<SSvSkillCaptainArenaBaseData> rtnList = new List<SSvSkillCaptainArenaBaseData>();
		if ( skill_captain_arena == null || skill_captain_arena.Length < 1 ) {	return rtnList; }

		foreach ( var skilBase in skill_captain_arena )
		{
			if ( skilBase.skill_id != skillId )
			{ continue; }
			rtnList.Add( skilBase );
		}
		return rtnList;
	}
	/// <summary>
	/// スキルリストを階層数配分に変換
	/// </summary>
	/// <returns>The captain skil map.</returns>
	static public Dictionary<int, List<SSvSkillCaptainArenaBaseData>> ConvCaptainSkilMap( List<SSvSkillCaptainArenaBaseData> skilList, int formationCnt = 9  )
	{
		// Spreads rows over formation cells by bit mask: cell i receives each row whose formation
		// has bit (1 << i) set, so one row can land in several cells. For example, formation 5
		// (binary 101) places the row in cells 0 and 2 of the default 9. Every key from 0 to
		// formationCnt-1 is present, with empty lists included.
		Dictionary<int, List<SSvSkillCaptainArenaBaseData>> rtnMap =new Dictionary<int, List<SSvSkillCaptainArenaBaseData>>();
		int bit = 1;
		for (int i = 0; i < formationCnt; i++)
		{
			var cellList = new List<SSvSkillCaptainArenaBaseData>(); 
			foreach ( var skilBase in skilList )
			{
				// Because bit has exactly one bit set, (bit & formation) != bit simply means that
				// bit is clear.
				if ( (bit&skilBase.formation) !=  bit ){ continue; }
				cellList.Add( skilBase ); 
			}
			rtnMap.Add(i,cellList);
			bit <<= 1;
		}
		return rtnMap;
	}
	/// <summary>
	/// レベルに応じたバトルスキルIDの取得
	/// </summary>
	static public int GetSkillCaptainArenaId(int lv , SSvCaptainBaseData captainBase)
	{
		//レベルが解放値未満の場合は、通常スキルIDを選択
		int skilId = captainBase.skl_arena_id;

		// Level 10 unlocks the second skill, and only when skl_arena_id2 is positive. For example,
		// lv 12 with skl_arena_id2 30 gives 30, while lv 9, or skl_arena_id2 of 0, gives
		// skl_arena_id.
		if( lv < 10 || captainBase.skl_arena_id2 <= 0)
			return skilId;

		return captainBase.skl_arena_id2;
	}

	/// <summary>
	/// スキルIDから該当する内容をリスト化
	/// </summary>
	static public List<SSvSkillCaptainArenaBaseData> GetSkillCaptainArenaBaseDataList( int skillId )
	{
		// Filters on id, which is the value GetSkillCaptainArenaId produces. An empty list signals
		// no match.
		List<SSvSkillCaptainArenaBaseData> rtnList = new List<SSvSkillCaptainArenaBaseData>();
		if ( skill_captain_arena == null || skill_captain_arena.Length < 1 ){ return rtnList; }

		foreach ( var skilBase in skill_captain_arena )
		{
			if ( skilBase.id != skillId ){ continue; }
			rtnList.Add( skilBase );
		}
		return rtnList;
	}


    /// <summary>
    /// スキルIDから最終的に使用するスキルマップを作る
    /// </summary>
    static public Dictionary<int, List<SSvSkillCaptainArenaBaseData> > ArenaCaptainSkilMap(SSvCaptain captain)
    {
        // Chains the lookups: captain.bid leads to its base row, the level picks the active arena
        // skill id, that id gives its rows, and the rows become a 9-cell formation map. An unknown
        // captain yields a dictionary with no cells at all, unlike ConvCaptainSkilMap, which
        // always creates every cell.
        Dictionary<int, List<SSvSkillCaptainArenaBaseData>> allMaps = new Dictionary<int,List<SSvSkillCaptainArenaBaseData>>();

        //使用するスキルを決定
        var captainBase = GetCaptainBaseData(captain.bid);
        if ( captainBase != null ) {
            int captainSkillID = GetSkillCaptainArenaId(captain.lv , captainBase);
            var skilList = GetSkillCaptainArenaBaseDataList( captainSkillID );
            allMaps =  ConvCaptainSkilMap( skilList );
        }
        return allMaps;
    }



	//スキル取得
	static public SSvSkillSupportBaseData GetSkillSupportBaseData( int skill_support_base_index, bool warning=false )
	{
		if ( skill_support_base_index >= 0 && skill_support != null )
		{
			for ( int cnt=0;cnt < skill_support.Length;cnt++)
			{
				if ( skill_support[cnt].id == skill_support_base_index )
				{
					return skill_support[cnt];
				}
			}
		}
		
		notFoundMessage<SSvSkillSupportBaseData>(skill_support_base_index , warning );
		return null ;
	}
	
	//ボーナスデータ
	static public SSvRemodelBonusBaseData GetRemodelBonusBaseData( int remodel_bonus_base_index, bool warning=false )
	{
		if ( remodel_bonus_base_index >= 0 && remodel_bonus != null )
		{
			for ( int cnt=0;cnt < remodel_bonus.Length;cnt++)
			{
				if ( remodel_bonus[cnt].id == remodel_bonus_base_index )
				{
					return remodel_bonus[cnt];
				}
			}
		}
		
		notFoundMessage<SSvRemodelBonusBaseData>(remodel_bonus_base_index , warning );
		return null ;
	}
	
	//コストデータ
	static public SSvRemodelCostBaseData GetRemodelCostBaseData( int remodel_cost_type, bool warning=false )
	{
		// Cost rows are matched on type, not id.
		if ( remodel_cost_type >= 0 && remodel_cost != null )
		{
			for ( int cnt=0;cnt < remodel_cost.Length;cnt++)
			{
				if ( remodel_cost[cnt].type == remodel_cost_type )
				{
					return remodel_cost[cnt];
				}
			}
		}
		
		notFoundMessage<SSvRemodelCostBaseData>(remodel_cost_type , warning );
		return null ;
	}

	//●//デッキ対戦
	static public SSvArenaRensyoBonusBaseData GetArenaRensyoBonusBaseData( int wins_cnt, bool warning=false )
	{
		// Returns the first row whose inclusive range st..ed contains wins_cnt. For example, with
		// rows 1-4 and 5-9, 5 wins selects the second row and 10 falls through to the not-found
		// report. Rows should not overlap, since earlier rows win.
		if ( arena_rensho_bonus != null )
		{
			for ( int cnt=0;cnt < arena_rensho_bonus.Length;cnt++)
			{
				if ( arena_rensho_bonus[cnt].st <= wins_cnt && wins_cnt <= arena_rensho_bonus[cnt].ed )
				{
					return arena_rensho_bonus[cnt];
				}
			}
		}
		
		notFoundMessage<SSvArenaRensyoBonusBaseData>(wins_cnt , warning );
		return null ;
	}

	static public SSvQuestBaseData GetQuestBaseData(int quest_base_index, bool warning=false)
	{
		if ( questDir.Count == 0 ) return null ;

		SSvQuestBaseData questBaseData = null;
		if( questDir.TryGetValue( quest_base_index , out questBaseData ) )
		{
			return questBaseData ;
		}

		notFoundMessage<SSvQuestBaseData>(quest_base_index , warning );
		return null ;
	}
	
	//●//クエスト支配値
	static public SSvQuestSeihaBaseData GetQuestSeihaBaseData(int questID, bool warning=false)
	{
		// Requires the quest table to be loaded, because the early exit reads questDir. The lookup
		// itself uses dominationDir keyed by quest id.
		if ( questDir.Count == 0 ) return null ;
		
		SSvQuestSeihaBaseData dominationData = null;
		if( dominationDir.TryGetValue( questID , out dominationData ) )
		{
			return dominationData ;
		}
		
		notFoundMessage<SSvQuestSeihaBaseData>(questID , warning );
		return null ;
	}
	
	//クエスト
	static public SSvQuestStoryBaseData GetQuestStoryBaseData(int quest_id, bool warning=false)
	{
		if ( quest_id >= 0 && quest_story != null )
		{
			for ( int cnt=0;cnt < quest_story.Length;cnt++)
			{
				if ( quest_story[cnt].id == quest_id )
				{
					return quest_story[cnt];
				}
			}
		}

		notFoundMessage<SSvQuestStoryBaseData>(quest_id , warning );
		return null ;
	}

	//ランクデータ
	static public SSvQuestRankBaseData GetQuestRankBaseData(int quest_id)
	{
		// Returns the first row with the quest_id, or null. No not-found report is made here, nor
		// in the drop and bonus lookups below.
		if ( quest_rank == null ) return null ;

		return Array.Find( quest_rank , t => t.quest_id == quest_id );
	}
	
	//クエストドロップ
	static public SSvQuestDropBaseData GetQuestDropBaseData(int quest_id)
	{
		if ( quest_drop == null ) return null ;
		// Drop and bonus rows are keyed by qid.
		return Array.Find( quest_drop , t => t.qid == quest_id );
	}
	
	//クエストボーナス
	static public SSvQuestBonusBaseData GetQuestBonusBaseData(int quest_id)
	{
		if ( quest_bonus == null ) return null ;
		
		return Array.Find( quest_bonus , t => t.qid == quest_id );
	}

	static public SSvQuestArenaSeihaBaseData GetQuestArenaSeihaBasedata( int quest_id )
	{
		if( arena_seiha_base == null ) return null ;

		return Array.Find( arena_seiha_base , t => t.id == quest_id );
	}
	
	//ドラマ
	static public SSvDramaBaseData GetDramaBaseData(int quest_id, int timing)
	{
		// Both quest id and timing must match. The first match wins, and a miss is not reported.
		if ( drama != null )
		{
			foreach( var drama_data in drama )
			{
				if ( drama_data.id == quest_id && drama_data.timing == timing )
				{
					return drama_data;
				}
			}
		}

		return null;
	}
	
	//ドラマ
	static public SSvDramaBaseData[] GetDramaBaseData(int quest_id)
	{
		// Returns null only when the drama table is missing. A table with no matching rows gives
		// an empty array, so callers must handle both results.
		if ( drama != null )
		{
			List<SSvDramaBaseData> list = new List<SSvDramaBaseData>();

			foreach( var drama_data in drama )
			{
				if ( drama_data.id == quest_id )
				{
					list.Add(drama_data);
				}
			}

			return list.ToArray();
		}

		return null;
	}

	//マップチップ
	static public SSvBattleMapchipBaseData GetMapchipBaseData(int chip_kind_id, bool warning=false)
	{
		if ( mapchip != null )
		{
			foreach( var mapchip_data in mapchip )
			{
				if ( mapchip_data.id == chip_kind_id )
				{
					return mapchip_data;
				}
			}
		}

		notFoundMessage<SSvBattleMapchipBaseData>(chip_kind_id , warning );
		return null;
	}
	
	//称号
	static public SSvMessageTitleBaseData GetTitleBaseData(int title_id, bool warning=false)
	{
		if ( msg_title_base != null )
		{
			foreach( var data in msg_title_base )
			{
				if ( data.id == title_id )
				{
					return data;
				}
			}
		}

		notFoundMessage<SSvMessageTitleBaseData>(title_id , warning );
		return null;
	}
	
	//会話
	static public SSvMessageSerifBaseData GetSayingBaseData(int say_id, bool warning=false)
	{
		if ( msg_serif_base != null )
		{
			foreach( var data in msg_serif_base )
			{
				if ( data.id == say_id )
				{
					return data;
				}
			}
		}
		
		notFoundMessage<SSvMessageSerifBaseData>(say_id , warning );
		return null;
	}

	//●//パイロットチップ
	static public SSvPilotChipBaseData GetPilotChipBaseData( int pilot_chip_id, bool warning=false )
	{
		// Ids of 0 or below skip the scan and are reported as not found; matching uses
		// pilot_chip_id.
		if ( pilot_chip != null && pilot_chip_id > 0 )
		{
			foreach( var bData in pilot_chip )
			{
				if ( bData.pilot_chip_id == pilot_chip_id )
				{
					return bData;
				}
			}
		}
		
		notFoundMessage<SSvPilotChipBaseData>(pilot_chip_id , warning );
		return null;
	}
	
	//●//パイロットチップ詳細マスタ
	static public SSvPilotChipDetailBaseData GetPilotChipDetailBaseData( int pilot_chip_id, int unit_id, bool warning=false )
	{
		// Needs both ids to be positive and matches on the pair. The miss report carries only
		// pilot_chip_id.
		if ( pilot_chip_detail != null && pilot_chip_id > 0 && unit_id > 0 )
		{
			foreach( var bData in pilot_chip_detail )
			{
				if ( bData.pilot_chip_id == pilot_chip_id && bData.unit_id == unit_id )
				{
					return bData;
				}
			}
		}
		
		notFoundMessage<SSvPilotChipDetailBaseData>(pilot_chip_id , warning );
		return null;
	}
	
	//ロール別調整数値データ
	static public SSvUnitRoleBalanceBaseData GetRoleBalanceData( int role_type, bool warning=false )
	{
		if ( role_balance != null )
		{
			// Array.Find gives the first row with the role, or null, which falls through to the
			// report.
			var role_data = Array.Find( role_balance , t => t.role == role_type ) ;
			if ( role_data != null )
			{
				return role_data ;
			}
		}
		
		notFoundMessage<SSvUnitRoleBalanceBaseData>(role_type , warning );
		return null;
	}

	
	//ロール別調整数値データ(対戦)
	static public SSvUnitRoleBalanceArenaBaseData GetRoleBalanceDataArena( int role_type, bool warning=false )
	{
		if ( role_balance_arena != null )
		{
			var role_data = Array.Find( role_balance_arena , t => t.role == role_type ) ;
			if ( role_data != null )
			{
				return role_data ;
			}
		}
		
		notFoundMessage<SSvUnitRoleBalanceArenaBaseData>(role_type , warning );
		return null;
	}

	//ユニットベーステーブル（対戦）
	static public UnitParamArenaBaseData GetArenaUnitParam( int unitID , bool warning=false )
	{
		if ( arena_unit_base != null )
		{
			//検索
			foreach ( var param in arena_unit_base )
			{
				// IDが合致
				if ( param.id == unitID )
				{
					return param;
				}
			}
		}

		notFoundMessage<UnitParamArenaBaseData>(unitID , warning );
		
		return null ;
	}
	
	//パワーアップ部品
	static public SSvPartsBaseData GetPowerUpBaseData( int powerup_id, bool warning=false )
	{
		if ( parts != null )
		{
			//検索
			foreach ( var param in parts )
			{
				// IDが合致
				if ( param.id == powerup_id )
				{
					return param ;
				}
			}
		}

		notFoundMessage<SSvPartsBaseData>(powerup_id , warning );
		
		return null ;
	}
	
	//パイロット・キャプテン等の経験値テーブル
	static public SSvCardExp GetPilotCaptainExpTable(int expType, int lv , bool warning=false)
	{
		if ( card_exp != null)
		{
			//検索

			SSvCardExp[] expList = null;
			// expType 0, 1 and 2 choose the little, normal and many level lists of card_exp.
			switch ( expType )
			{
			case 0:
				expList = card_exp.little;
				break;
			case 1:
				expList = card_exp.normal;
				break;
			case 2:
				expList = card_exp.many;
				break;
			}
			// The level is capped at the list's last index. With 50 entries, a request for level
			// 60 searches for lv 49.
			int paramNo = lv;
			if ( paramNo >= expList.Length )
			{
				paramNo = expList.Length-1;
			}
			
			// Returns the entry whose lv field equals the capped value, not the entry at that
			// index.
			foreach ( var exp in expList )
			{
				if ( exp.lv == paramNo )
				{
					return exp ;
				}
			}
		}
	
		// The report carries expType, not the requested level.
		notFoundMessage<SSvCardExp>(expType, warning );

		return null ;
	}

	//プレイヤーランクテーブル
	static public SSvUserRankBaseData GetUserRank( int rank, bool warning=false )
	{
		if ( user_rank != null )
		{
			//検索
			foreach ( var param in user_rank )
			{
				// ランクが合致
				if ( param.rank == rank )
				{
					return param ;
				}
			}
		}

		notFoundMessage<SSvUserRankBaseData>( rank , warning );
		
		return null ;
	}

	//バナー
	static public List<SSvBannerBaseData> GetBannerData( int type, bool checkTerm = false )
	{
		// Read once, so every banner in the pass is judged against the same instant.
		long currentTime = TimeManager.CurrentTime;
		List<SSvBannerBaseData> data_list = new List<SSvBannerBaseData>();
		if ( banner == null ) return data_list ;

		foreach ( var data in banner )
		{
			// リンク先がスーパーガチャならスキップ
			if (data.action_type == 20) 
			{
				continue;
			}

			if ( checkTerm )
			{
				// Start and end are compared against CurrentTime scaled by 1000. Both bounds are
				// inclusive, so a banner shows at exactly its start or its end. With checkTerm
				// false, the period is ignored.
				if ( data.start > currentTime*1000 || (currentTime*1000) > data.end ) {	continue;  }
			}

			// Only banners whose disp_type matches are kept, in table order.
			if ( data.disp_type == type )
			{
				data_list.Add( data ) ;
			}
		}
		return data_list ;
	}

    /// バナーIDからバナーを得る
    static public SSvBannerBaseData GetBannerDataFromID(int bannerID )
    {
        return Array.Find( banner, a => a.id == bannerID );
    }

	//ミッション
	static public SSvMissionBaseData GetMissionData( int missionID )
	{
		return Array.Find( missionBase , t => t.m_id == missionID ) ;
	}
	
	static public SSvMissionPremiumBaseData GetMissionPremiumData( int missionID )
	{
		return Array.Find( missionPremiumBase , t => t.m_id == missionID ) ;
	}
	
	static public SSvSkillExperienceBaseData GetSkillExpBaseData( int lv )
	{
		return Array.Find( skill_exp , t => t.lv == lv ) ;
	}

	//リインフォースカード
	static public SSvReinforceCardBaseData GetReinforceCardBaseData( int bid , bool warning=false )
	{
		if ( rein_card == null ) return null ;

		SSvReinforceCardBaseData ret = Array.Find( rein_card , t => t.id == bid );
		if ( ret != null  )
		{
			return ret ;
		}

		notFoundMessage<SSvReinforceCardBaseData>(bid, warning);

		return null ;
	}
	
	//ミッションガチャIDのキャンペーンSPゲストデータ情報を取得
	static public SSvSpGuestBaseData GetSpGuestBaseData( int sp_guest_id , bool warning=false )
	{
		if ( sp_guest == null ) return null ;
		
		SSvSpGuestBaseData ret = Array.Find( sp_guest , t => t.id == sp_guest_id );
		if ( ret != null  )
		{
			return ret ;
		}
		
		notFoundMessage<SSvSpGuestBaseData>(sp_guest_id, warning);
		
		return null ;
	}

	//テロップメッセージ取得
	static public List<SSvTelopMessageBaseData> GetTelopMessageBaseData( int disp_type , bool warning=false )
	{
		// Null entries inside the table are skipped. A missing table and no matching entry both
		// return null rather than an empty list, and only the second case is reported.
		if ( telop == null ) return null ;

		List<SSvTelopMessageBaseData> list = new List<SSvTelopMessageBaseData>();
		foreach ( var data in telop )
		{
			if ( data != null && data.disp_type == disp_type )
			{
				list.Add( data );
			}
		}

		if ( list.Count > 0 )
		{
			return list ;
		}

		notFoundMessage<SSvTelopMessageBaseData>(disp_type , warning );
		return null ;
	}

	//アイテムデータ取得
	static public SSvItemBaseData GetItemBaseData( int id , bool warning=false )
	{
		if ( item_base == null ) return null ;

		SSvItemBaseData ret = Array.Find( item_base , t => t.id == id );
		if ( ret != null  )
		{
			return ret ;
		}
		
		notFoundMessage<SSvItemBaseData>(id , warning );
		
		return null ;
	}
    /// ステージIDでクエスト情報を検索する
    static public SSvStageBaseData GetStageBaseData(int stage_id , bool warning = false)
    {
        // Only a missing table is reported. An unmatched id returns null from Array.Find without a
        // report.
        if (stage_base == null )
        {
        notFoundMessage<SSvStageBaseData>(stage_id, warning);
            return null ;
        }
        return Array.Find(stage_base, t => t.id == stage_id);
    }

	//合体進化データ取得
	static public SSvCombineEvolveBaseData GetCombineEvolveBaseData( int id , bool warning=false )
	{
		// Reads combineEvolveDir, which the combine_evolve setter rebuilds.
		if ( combineEvolveDir.Count == 0 ) return null ;

		SSvCombineEvolveBaseData combineEvolveBaseData = null;
		if( combineEvolveDir.TryGetValue( id , out combineEvolveBaseData ) )
		{
			return combineEvolveBaseData ;
		}

		notFoundMessage<SSvCombineEvolveBaseData>(id, warning);
		return null ;
	}
	
	static public SSvCombineEvolveCostBaseData GetCombineEvolveCostData( int e_type , bool warning=false )
	{
		// As in GetStageBaseData, only a missing table is reported; an unmatched e_type returns
		// null without a report.
		if ( combine_cost == null )
		{
			notFoundMessage<SSvCombineEvolveCostBaseData>(e_type , warning );
			return null ;
		}
		return Array.Find( combine_cost , t => t.e_type == e_type );
	}
	
	//ヘルプ情報
	static public SSvHelpBaseData GetHelpBaseData( int help_disp_type , bool warning=false )
	{
		if ( help_base == null ) return null ;

		// FirstIndex comes from Heaven.Linq, and a negative result is treated as no match.
		int index = help_base.FirstIndex( a =>a.disp_type == help_disp_type );
		if ( index >= 0 )
		{
			return help_base[index] ;
		}
		
		notFoundMessage<SSvHelpBaseData>(help_disp_type , warning );
		return null ;
	}
	
	//ツイッター表示データ取得
	static public SSvTwitterBaseData GetTwitterBaseDataFromType( int disp_type, bool warning=false )
	{
		// Matches on disp_type, while GetTwitterBaseData below matches on id. The first match wins
		// in both.
		if ( twitter_base == null ) return null ;

		foreach ( var data in twitter_base )
		{
			if ( data.disp_type == disp_type ) return data ; 
		}
		
		notFoundMessage<SSvTwitterBaseData>(disp_type , warning );
		return null;
	}

	
	//ツイッター表示データ取得
	static public SSvTwitterBaseData GetTwitterBaseData( int twitterID, bool warning=false )
	{
		if ( twitter_base == null ) return null ;
		
		foreach ( var data in twitter_base )
		{
			if ( data.id == twitterID ) return data ; 
		}
		
		notFoundMessage<SSvTwitterBaseData>(twitterID , warning );
		return null;
	}

	
	//シナリオ情報
	static public SSvQuestScenarioBaseData GetScenarioBaseData( int questID , bool warning=false )
	{
		// Returns null both when the table is missing and when no row has the id, and reports
		// neither.
		SSvQuestScenarioBaseData ret = null ;
		
		if ( scenario_base != null )
		{
			ret = Array.Find( scenario_base , a => a.id == questID ) ;
		}

		return ret ;
	}
	
	//Ｖパーツ情報
	static public SSvArenaPartsBaseData GetVPartsBaseData( int vparts_id , bool warning=false )
	{
		if ( arena_parts != null )
		{
			//検索
			foreach ( var param in arena_parts )
			{
				// IDが合致
				if ( param.id == vparts_id )
				{
					return param ;
				}
			}
		}

		notFoundMessage<SSvArenaPartsBaseData>(vparts_id , warning );
		
		return null ;
	}


	
	//ユニット情報
	static public SSvQuestUnitBaseData GetUnitQuestBasedataQID(int qid , bool warning=false )
	{
		if ( unit_quest_base==null ) return null ;
		// The qid argument is matched against story_id.
		SSvQuestUnitBaseData ret = Array.Find( unit_quest_base , t => t.story_id == qid );
		if ( ret != null  )
		{
			return ret ;
		}
		
		notFoundMessage<SSvQuestUnitBaseData>(qid , warning );
		
		return null ;
	}

	static public SSvQuestUnitBaseData GetUnitQuestBaseDataFromDramaId(int dramaId)
	{
		if (unit_quest_base == null) return null;
		// Matched on drama_id; a miss is not reported.
		return Array.Find(unit_quest_base, t => t.drama_id == dramaId);
	}
	
	//ユニット情報
	static public SSvQuestUnitBaseData[] GetUnitQuestBasedata(int unit_id, bool warning=false)
	{
		if ( unit_quest_base==null ) return null ;
		// Array.FindAll returns an empty array, not null, when nothing matches; null comes back
		// only when the table is missing. GetAbilityUnlockLv checks only for null and then
		// searches the result.
		SSvQuestUnitBaseData[] ret = Array.FindAll( unit_quest_base , t => t.unit_id == unit_id );
		if ( ret.Length == 0 )
		{
			notFoundMessage<SSvQuestUnitBaseData>(unit_id , warning );
		}
		return ret;
	}

	
	//マルチミッションの情報を取得する
	static public SSvMultiBossAppearBaseData GetMultiBossBaseData( int bid , bool warning=false )
	{
		if ( multi_boss == null ) return null ;
		
		SSvMultiBossAppearBaseData ret = Array.Find( multi_boss , t => t.id == bid );
		if ( ret != null  )
		{
			return ret ;
		}
		
		notFoundMessage<SSvMultiBossAppearBaseData>(bid , warning );
		
		return null ;
	}

	//アイテムコンバート
	static public SSvItemConvertBaseData GetItemConvertBaseData( int id , bool warning=false )
	{
		if ( item_convert == null ) return null ;

		SSvItemConvertBaseData ret = Array.Find( item_convert , t => t.id == id );
		if ( ret != null  )
		{
			return ret ;
		}
		
		notFoundMessage<SSvItemConvertBaseData>(id , warning );
		
		return null ;
	}

    /// <summary>
    /// Builds a unit card from an owned unit. The two GetBasicParam calls return different parts of
    /// the stats, and the second part is added on top of the first. Returns null if the unit or
    /// either parameter set is null.
    /// </summary>
    static public SSvCard ForceConvertToCard(SSvUnit unit_data)
    {
        if ( unit_data == null ) return null;
        
        StructDefExtentions.BasicParam param             = unit_data.GetBasicParam( true , false , true , true );
        StructDefExtentions.BasicParam paramWithCaptain  = unit_data.GetBasicParam( false , true , false , false );
        
        if ( param == null || paramWithCaptain == null ) return null;
        
        SSvCard card = new SSvCard();
        card.uniq_id = unit_data.uid;
        card.type   = eCardType.Unit;   //機体
        card.bid    = unit_data.bid;
        card.is_lock    = unit_data.is_lock;
        card.limit  = unit_data.limit;
        card.exp    = unit_data.exp;
        card.lv     = unit_data.lv;
        
        // The fields ending in 2 keep the first parameter set alone, and total2 is the unit's own
        // total.
        card.hp2    = param.Hp;
        card.atk2   = param.Atk;
        card.def2   = param.Def;
        card.agi2   = param.Agi;
        card.total2 = unit_data.total;

        // The plain fields add the second set. For example, param.Hp 1200 and paramWithCaptain.Hp
        // 300 give hp 1500, while hp2 stays 1200. total adds GetTotalPower of the second set to
        // the unit's total.
        card.hp     = param.Hp + paramWithCaptain.Hp;
        card.atk    = param.Atk + paramWithCaptain.Atk;
        card.def    = param.Def + paramWithCaptain.Def;
        card.agi    = param.Agi + paramWithCaptain.Agi;
        card.total  = unit_data.total + paramWithCaptain.GetTotalPower();

        //改造値（旧装備強化）
        card.cstm_hp    = unit_data.cstm_hp;
        card.cstm_atk   = unit_data.cstm_atk;
        card.cstm_def   = unit_data.cstm_def;
        card.cstm_agi   = unit_data.cstm_agi;

        //ボーナス値（襲撃強化）
        card.bns1   = unit_data.bns1;
        card.bns2   = unit_data.bns2;
        card.bns3   = unit_data.bns3;

        card.p_chip_bid     = unit_data.p_chip_bid;
        card.skl_omega      = unit_data.skl_omega;
        // Skill level is zeroed for unit cards; among the three conversions, only support cards
        // carry a skl_lv.
        card.skl_lv         = 0;
        card.skl_xomega     = unit_data.skl_xomega;
     
        card.team   = 0;
        return card;
    }

    /// <summary>
    /// Captain cards carry only HP and recovery. hp comes from GetHP and is mirrored into hp2, rec
    /// comes from GetRec, and every attack, defence, agility, total, custom and bonus field is 0.
    /// </summary>
    static public SSvCard ForceConvertToCard(SSvCaptain captain_data)
    {
        if ( captain_data == null ) return null;
        
        SSvCard card = new SSvCard();
        card.uniq_id = captain_data.uid;
        card.type   = eCardType.Captain;
        card.bid    = captain_data.bid;
        card.is_lock    = captain_data.is_lock;
        card.limit  = captain_data.limit;
        card.exp    = captain_data.exp;
        card.lv     = captain_data.lv;
        
        card.hp     = captain_data.GetHP();
        card.atk    = 0;
        card.def    = 0;
        card.agi    = 0;
        card.total  = 0;

        card.hp2    = card.hp;
        card.atk2   = 0;
        card.def2   = 0;
        card.agi2   = 0;
        card.total2 = 0;

        card.rec    = captain_data.GetRec();

        //改造値（旧装備強化）
        card.cstm_hp    = 0;
        card.cstm_atk   = 0;
        card.cstm_def   = 0;
        card.cstm_agi   = 0;

        //ボーナス値（襲撃強化）
        card.bns1   = 0;
        card.bns2   = 0;
        card.bns3   = 0;

        card.skl_lv         = 0;
        card.team   = 0;
        return card;
    }

    /// <summary>
    /// Support cards copy identity, lock state and skl_lv. Level, experience, limit and every stat
    /// are 0.
    /// </summary>
    static public SSvCard ForceConvertToCard(SSvSupport support_data)
    {
        if ( support_data == null ) return null;

        SSvCard card = new SSvCard();
        card.uniq_id = support_data.uid;
        card.type   = eCardType.Supporter;
        card.bid    = support_data.bid;
        card.is_lock    = support_data.is_lock;
        card.limit  = 0;
        card.exp    = 0;
        card.lv     = 0;
        
        card.hp     = 0;
        card.atk    = 0;
        card.def    = 0;
        card.agi    = 0;
        card.total  = 0;

        card.hp2    = 0;
        card.atk2   = 0;
        card.def2   = 0;
        card.agi2   = 0;
        card.total2 = 0;

        //改造値（旧装備強化）
        card.cstm_hp    = 0;
        card.cstm_atk   = 0;
        card.cstm_def   = 0;
        card.cstm_agi   = 0;

        //ボーナス値（襲撃強化）
        card.bns1   = 0;
        card.bns2   = 0;
        card.bns3   = 0;

        card.skl_lv         = support_data.skl_lv;
        card.team   = 0;
        return card;
    }

    /// <summary>
    /// Reverses the captain conversion for identity fields only: uid, bid, lock, limit, exp and lv
    /// are copied and skl_lv is reset to 0. HP and recovery are not carried back.
    /// </summary>
    static public SSvCaptain ForceConvertToCaptain(SSvCard captain_data,int slot_num=0)
    {
        if ( captain_data == null ) return null;
        SSvCaptain captain = new SSvCaptain();
        captain.uid = captain_data.uniq_id;
        captain.bid = captain_data.bid;
        captain.is_lock = captain_data.is_lock;
        captain.limit = captain_data.limit;
        captain.exp = captain_data.exp;
        captain.lv = captain_data.lv;
     
        captain.skl_lv = 0;

        return captain;
    }
    /// <summary>
    /// Copies identity, lock and skl_lv back from the card, zeroes the stats, and stores slot_num
    /// as posi.
    /// </summary>
    static public SSvSupport ForceConvertToSupport(SSvCard support_data, byte slot_num=0)
    {
        if ( support_data == null ) return null;
        SSvSupport support = new SSvSupport();
        support.uid = support_data.uniq_id;
        support.bid = support_data.bid;
        support.is_lock = support_data.is_lock;
        
        support.hp = 0;
        support.atk = 0;
        support.def = 0;
        support.agi = 0;

        support.skl_lv = support_data.skl_lv;
        support.posi = slot_num;

        return support;
    }

	//ユニットデータ
	static public void ForceConvertBaseDataUnitArena(ref UnitParamArenaBaseData[] out_unit_arena_list , SSvUnitParamArenaBaseData[] unit_arena_list )
	{
		// Unpacks column-packed rows into objects by reflection. Each source row holds parallel
		// arrays f, i and b. Position n in each array is written to the field named at position n
		// of floatN, intN or boolN, so the name order must match the packed column order.
		if ( unit_arena_list == null ) return ;

		string[] intN = new string[]{ "id","ex_ability_1","ex_ability_2","ex_ability_3","ex_ability_4","cost","personalize_bonus_id" };
		string[] boolN = new string[]{ "ex_limit_1","ex_limit_2","ex_limit_3","ex_limit_4" };
		string[] floatN = new string[]{ "critical","critical_damage","hit_rate","avoid_rate","abnormal_rate","abnormal_resist" };

		// Column counts are checked against the first row only. On a mismatch, the method returns
		// before touching out_unit_arena_list, so the caller keeps its previous array.
		if ( unit_arena_list[0].f.Length != floatN.Length )
		{
			return ;
		}
		if ( unit_arena_list[0].i.Length != intN.Length )
		{
			return ;
		}
		if ( unit_arena_list[0].b.Length != boolN.Length )
		{
			return ;
		}

		Type type = typeof(UnitParamArenaBaseData);

		// A fresh output array replaces the caller's reference through ref, with one new object
		// per source row, before any field is filled.
		out_unit_arena_list = new UnitParamArenaBaseData[unit_arena_list.Length];

		for ( int arrayCnt = 0 ; arrayCnt < unit_arena_list.Length ; ++arrayCnt )
		{
			out_unit_arena_list[arrayCnt] = new UnitParamArenaBaseData();
		}

		// Fills column by column across all rows. Each named field must exist on the target type
		// with a type that accepts the boxed value, or FieldInfo.SetValue throws. If GetField
		// finds no field, break stops this kind and leaves its later columns at their defaults.
		for ( int n=0;n < floatN.Length ; ++n )
		{
			System.Reflection.FieldInfo fieldInfo = type.GetField( floatN[n] );
			if ( fieldInfo == null ) break ; ;

			for ( int arrayCnt = 0 ; arrayCnt < out_unit_arena_list.Length; ++arrayCnt )
			{
				fieldInfo.SetValue( out_unit_arena_list[arrayCnt] , unit_arena_list[arrayCnt].f[n] ) ;
			}
		}

		for ( int n=0;n < intN.Length ; ++n )
		{
			System.Reflection.FieldInfo fieldInfo = type.GetField( intN[n] );
			if ( fieldInfo == null ) break ; ;

			for ( int arrayCnt = 0 ; arrayCnt < out_unit_arena_list.Length; ++arrayCnt )
			{
				fieldInfo.SetValue( out_unit_arena_list[arrayCnt] , unit_arena_list[arrayCnt].i[n] ) ;
			}
		}


		for ( int n=0;n < boolN.Length ; ++n )
		{
			System.Reflection.FieldInfo fieldInfo = type.GetField( boolN[n] );
			if ( fieldInfo == null ) break ; ;

			for ( int arrayCnt = 0 ; arrayCnt < out_unit_arena_list.Length; ++arrayCnt )
			{
				fieldInfo.SetValue( out_unit_arena_list[arrayCnt] , unit_arena_list[arrayCnt].b[n] ) ;
			}
		}
	}


	//ユニットデータ
	static public void ForceConvertBaseDataUnit(ref SSvUnitBaseData[] out_unit_list , SSvUnitBaseData2[] unit_org_list )
	{
		// Same reflection unpacking as the arena version, here for SSvUnitBaseData with string,
		// int, float and bool columns. Column n of each kind is written to the field named at
		// index n of the matching name array.
		if ( unit_org_list == null ) return ;

		string[] stringN = new string[]{ "m_name","m_code", "p_name", "p_nick", "p_code1", "p_code2", "p_code3", "p_code4", "p_code5", "p_sub", "w_name", "movie", "img_p", "img_m", "detail_m", "detail_p","live2d" };
		string[] intN = new string[]{ "id", "group_id","rarity","cost","size","role","attr1","attr2","attr3","attr4","attr5","ng_base","ng_mat","ng_sell","ring","gold","ss","exp","hp_s","hp_e","hp_lb","hp1","hp2","atk_s","atk_e","atk_lb","atk1","atk2","def_s","def_e","def_lb","def1","def2","agi_s","agi_e","agi_lb","agi1","agi2","grow_type","exp_type","r_cost","bns1","bns2","bns3","slot","search","skl_f1","skl_f1s","skl_f2","skl_f2s","skl_f3","skl_f3s","skl_m1","skl_m1_lv","skl_m1_omega","skl_m1s","skl_m2","skl_m2_lv","skl_m2_omega","skl_m2s","skl_m3","skl_m3_lv","skl_m3_omega","skl_m3s","skl_u1","skl_u1f","skl_u2","skl_u2f","skl_u3","skl_u3f","skl_u4","skl_u4f","pfb_id1","pfb_id2","pfb_id3","range","w_attr","title", "skl_sp1","skl_sp2","skl_sp3","skl_sp4","skl_sp5","skl_sp6","skl_sp7","skl_sp8","notice_skill_id", "album_hidden","voice", "skl_f_omega", "sell_group_id" };
        string[] floatN = new string[] { "mv", "guard", "cut", "rds_bd", "rds_atk_b", "rds_atk_f", "scale", "lower", "upper", "atk_speed", "shot_speed", "critical", "critical_rate" };
        string[] boolN = new string[] { "adapt_fld", "adapt_sea", "adapt_sky", "adapt_spc","fly" };

		// Any count mismatch on the first row returns early, with out_unit_list unchanged.
		if ( unit_org_list[0].s.Length != stringN.Length )
		{
			return ;
		}
		if ( unit_org_list[0].i.Length != intN.Length )
		{
			return ;
		}
		if ( unit_org_list[0].f.Length != floatN.Length )
		{
			return ;
		}
        if ( unit_org_list[0].b.Length != boolN.Length )
		{
			return ;
		}
		Type type = typeof(SSvUnitBaseData);

		out_unit_list = new SSvUnitBaseData[unit_org_list.Length];
		for ( int arrayCnt = 0 ; arrayCnt < unit_org_list.Length ; ++arrayCnt )
		{
			out_unit_list[arrayCnt] = new SSvUnitBaseData();
		}

		for ( int n=0;n < stringN.Length ; ++n )
		{
			System.Reflection.FieldInfo fieldInfo = type.GetField( stringN[n] );
			if ( fieldInfo == null ) break ; ;

			for ( int arrayCnt = 0 ; arrayCnt < unit_org_list.Length ; ++arrayCnt )
			{
				fieldInfo.SetValue( out_unit_list[arrayCnt] , unit_org_list[arrayCnt].s[n] ) ;
			}
		}

		for ( int n=0;n < intN.Length ; ++n )
		{
			System.Reflection.FieldInfo fieldInfo = type.GetField( intN[n] );
			if ( fieldInfo == null ) break ; ;

			for ( int arrayCnt = 0 ; arrayCnt < unit_org_list.Length ; ++arrayCnt )
			{
				fieldInfo.SetValue( out_unit_list[arrayCnt] , unit_org_list[arrayCnt].i[n] ) ;
			}
		}

		for ( int n=0;n < floatN.Length ; ++n )
		{
			System.Reflection.FieldInfo fieldInfo = type.GetField(  floatN[n] );
			if ( fieldInfo == null ) break ; ;
			for ( int arrayCnt = 0 ; arrayCnt < unit_org_list.Length ; ++arrayCnt )
			{
				fieldInfo.SetValue( out_unit_list[arrayCnt] , unit_org_list[arrayCnt].f[n] ) ;
			}
		}

        for (int n = 0; n < boolN.Length; ++n)
        {
            System.Reflection.FieldInfo fieldInfo = type.GetField(boolN[n]);
            if (fieldInfo == null) break; ;
            for (int arrayCnt = 0; arrayCnt < unit_org_list.Length; ++arrayCnt)
            {
                fieldInfo.SetValue(out_unit_list[arrayCnt], unit_org_list[arrayCnt].b[n]);
            }
        }
	}

	/// <summary>
	/// 特殊
	/// クエストドロップはモデルDBにてintのnullを指定できないので、このような行為に
	/// </summary>
	static public void ForceConvertBaseDataQuestDrop( SSvQuestDropBaseData2[] questdrop_org_list )
	{
		// Unlike the two converters above, this writes the result straight into info.quest_drop.
		// It therefore lands in whichever set IsDummy selects, and it bypasses the quest_drop
		// property.
		if ( questdrop_org_list == null ) return ;

		string[] intN = new string[]{ "qid","box1","type1","id1","num1","box2","type2","id2","num2","box3","type3","id3","num3","box4","type4","id4","num4", "type_c", "id_c", "num_c" };
		// A column-count mismatch on the first row returns before info.quest_drop is replaced.
		if ( questdrop_org_list[0].i.Length != intN.Length ) return ;

		//実体生成
		info.quest_drop = new SSvQuestDropBaseData[questdrop_org_list.Length];
		for ( int arrayCnt = 0 ; arrayCnt < questdrop_org_list.Length ; ++arrayCnt )
		{
			info.quest_drop[arrayCnt] = new SSvQuestDropBaseData();
		}

		Type type = typeof(SSvQuestDropBaseData);
		for ( int n=0;n < intN.Length ; ++n )
		{
			System.Reflection.FieldInfo fieldInfo = type.GetField( intN[n] );
			if ( fieldInfo == null ) break ; ;

			for ( int arrayCnt = 0 ; arrayCnt < questdrop_org_list.Length ; ++arrayCnt )
			{
				fieldInfo.SetValue( info.quest_drop[arrayCnt] , questdrop_org_list[arrayCnt].i[n] ) ;
			}
		}
	}

	/// <summary>
	/// ロボットサイズ名
	/// </summary>
	static public string GetRobotSizeName(int size_type)
	{
		// Sizes 1 to 5 map to SS, S, M, L and LL; any other value gives an empty string.
		switch (size_type)
		{
		case 1:
			return "SS";
		case 2:
			return "S";
		case 3:
			return "M";
		case 4:
			return "L";
		case 5:
			return "LL";
		}

		return string.Empty;
	}

	/// <summary>
	/// 地形適正名
	/// </summary>
	static public string GetLandformParamName(byte param_type)
	{
		// 0 shows as a dash, and 1 to 5 rise from D to S; other values give an empty string.
		switch ( param_type )
		{
		case 1:
			return "D";
		case 2:
			return "C";
		case 3:
			return "B";
		case 4:
			return "A";
        case 5:
            return "S";
		case 0:
			return "-";
		}

		return string.Empty;
	}

	/// <summary>
	/// 機体成長タイプ
	/// </summary>
	static public string GetGrowthTypeName(int param_type)
	{
        // 0, 1 and 2 select localization keys; unknown types return an empty string.
        switch ( param_type )
        {
        case 0:
            return Localization.Get("GROTH_TYPE_FAST");
        case 1:
            return Localization.Get("GROTH_TYPE_NORMAL");
        case 2:
            return Localization.Get("GROTH_TYPE_SLOW");
        }

		return string.Empty;
	}
	
	/// <summary>
	/// フィールドタイプ名
	/// </summary>
	static public string GetFieldTypeName( int type )
	{
		switch (type)
		{
		case 0:
			return Localization.Get("GEOLOGY_NAME_FIELD");
		case 1:
            return Localization.Get("GEOLOGY_NAME_SEA");
		case 2:
            return Localization.Get("GEOLOGY_NAME_SKY");
		case 3:
            return Localization.Get("GEOLOGY_NAME_SPACE");
		}

		return string.Empty;
	}
	
	/// <summary>
	/// TelopMessageから、該当する文言を送り返す
	/// </summary>
	/// <param name="disp_type">表示タイプ（0：未使用、1：ロビー、2：対戦ベース、3：超弩級戦艦メンバー一覧）</param>
	static public string GetTelopMessageText( int disp_type , bool warning=false )
	{
		string msg = string.Empty;
		// CurrentTime is scaled by 1000 to match the telop start and end values.
		long time_now = TimeManager.CurrentTime *1000;
		
		//有効な文言があれば、表示する
		bool message_aril_start = false;
		bool message_aril_end = false;
		// Fetches every telop of this display type. A null result means none, which leaves msg
		// empty.
		List<SSvTelopMessageBaseData> telopmessageBaseData = DataContext.GetTelopMessageBaseData( disp_type , warning );
		if ( telopmessageBaseData != null )
		{
			foreach ( var telopData in telopmessageBaseData )
			{
				//期間チェック
				if(telopData!=null){
					// A start or end of 0 or below leaves that side unbounded. Otherwise the
					// bounds are exclusive, so a telop is hidden at exactly its start or end. For
					// example, start 1000, end 5000 and time 4000 is shown. The first active entry
					// in table order wins.
					message_aril_start = telopData.start <= 0 || time_now > telopData.start;
					message_aril_end = telopData.end <= 0 || time_now < telopData.end;
				
					if ( message_aril_start && message_aril_end )
					{
						msg = telopData.msg;
						break;
					}
				}
			}
		}

		return msg;
	}
	
	/// <summary>
	/// クエストカテゴリーの取得
	/// </summary>
	/// <returns>The quest cat base data.</returns>
	static public string GetQuestCatBaseData( int questID ,bool warning=true )
	{
		// Returns only the category name, or null when the table or the row is missing.
		if(DataContext.questCat==null) return null;
		
		SSvQuestCat1BaseData catData = Array.Find(DataContext.questCat,a=>a.id==questID);
		
		if(catData!=null)
		{
			return catData.name;
		}
		
		notFoundMessage<SSvQuestStoryBaseData>(questID , warning );
		
		return null;
	}
	
	//移動速度名
	static public string GetMoveSpeedName( float move_spd )
	{
		//move_speedが示す適正速度表示
		if ( move_spd >= 2 )
		{
            // Thresholds are tested from the top down, so each band's lower bound is inclusive: 2,
            // 1.7, 1.4 and 1. For example, 1.5 falls in NORMAL, and anything under 1 reaches
            // VERY_SLOW at the end.
            return Localization.Get("CARD_DETAIL_UNIT_MOVESPEED_VERY_FAST");
		}
		else if ( move_spd >= 1.7f )
		{
            return Localization.Get("CARD_DETAIL_UNIT_MOVESPEED_FAST");
		}
		else if ( move_spd >= 1.4f )
		{
            return Localization.Get("CARD_DETAIL_UNIT_MOVESPEED_NORMAL");
		}
		else if ( move_spd >= 1 )
		{
            return Localization.Get("CARD_DETAIL_UNIT_MOVESPEED_SLOW");
		}

        return Localization.Get("CARD_DETAIL_UNIT_MOVESPEED_VERY_SLOW");
	}
	
	//攻撃間隔名
	static public string GetAttackIntervalName( float atk_interval )
	{
		if ( atk_interval <= 0.8f )
		{
            // Smaller intervals mean faster attacks, with inclusive upper bounds of 0.8, 1.5, 2.0
            // and 2.5. So 1.6 is NORMAL, and anything above 2.5 is VERY_SLOW.
            return Localization.Get("CARD_DETAIL_UNIT_ATTACKSPEED_VERY_FAST");
		}
		else if ( atk_interval <= 1.5f )
		{
            return Localization.Get("CARD_DETAIL_UNIT_ATTACKSPEED_FAST");
		}
		else if ( atk_interval <= 2.0f )
		{
            return Localization.Get("CARD_DETAIL_UNIT_ATTACKSPEED_NORMAL");
		}
		else if ( atk_interval <= 2.5f )
		{
            return Localization.Get("CARD_DETAIL_UNIT_ATTACKSPEED_SLOW");
		}

        return Localization.Get("CARD_DETAIL_UNIT_ATTACKSPEED_VERY_SLOW");
	}

	//Ｖパーツ付加効果名
	static public string GetVPartsSubEffectName( int s_type, float s_val=-1, bool val_only=false )
	{
		string s_tag = string.Empty;
		// isPercent decides the number format. Types 1 to 4 show raw values, types 5 to 15 show a
		// ratio as a percentage, and unknown types get no label.
		bool isPercent = true;
		//サブ効果
		switch ( s_type )
		{
		case 1:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_ATK_EFFECT");
			isPercent = false;
			break;
		case 2:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_DEF_EFFECT");
			isPercent = false;
			break;
		case 3:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_AGI_EFFECT");
			isPercent = false;
			break;
		case 4:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_HP_EFFECT");
			isPercent = false;
			break;
		case 5:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_CRT_EFFECT");
			isPercent = true;
			break;
		case 6:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_CRT_DMG_EFFECT");
			isPercent = true;
			break;
		case 7:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_ANM_EFFECT");
			isPercent = true;
			break;
		case 8:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_ANM_RST_EFFECT");
			isPercent = true;
			break;
		case 9:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_HIT_EFFECT");
			isPercent = true;
			break;
		case 10:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_AVOID_EFFECT");
			isPercent = true;
			break;
		case 11:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_GUARD_EFFECT");
			isPercent = true;
			break;
		case 12:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_ATK_PER");
			isPercent = true;
			break;
		case 13:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_DEF_PER");
			isPercent = true;
			break;
		case 14:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_AGI_PER");
			isPercent = true;
			break;
		case 15:
            s_tag = Localization.Get("V_PARTS_PARAM_TYPE_HP_PER");
			isPercent = true;
			break;
		default:
			isPercent = false;
			s_tag = string.Empty;
			break;
		}

		//代入する（指定しない場合は、未定に）
		if ( val_only ) s_tag = string.Empty ;
		// val_only empties the label first, so the result is just the formatted value. An s_val of
		// -1 means no value, and the [val] placeholder is removed from the label.
		if ( s_val == -1 )
		{
			s_tag = s_tag.Replace("[val]",string.Empty);
		}
		else
		{
			string effect_val = string.Empty;
			if ( isPercent )
			{
				// Ratios are scaled to percent with one decimal: 0.15 becomes 15.0%, and the
				// positive sign then makes it +15.0%.
				effect_val = (s_val*100.0f).ToString("F1") + "%";
			}
			else
			{
				effect_val = s_val.ToString();
			}

			// Only positive values gain a plus sign. Zero stays 0, and negatives keep their own
			// minus sign.
			if ( s_val > 0 )
			{
				effect_val = "+" + effect_val ;
			}
			// With an empty label (val_only or an unknown type), the value stands alone. Otherwise
			// it replaces [val] in the localized text.
			s_tag = s_tag != string.Empty ?  s_tag.Replace("[val]",effect_val) : effect_val;
		}

		return s_tag;
	}
	
	//Ｖパーツ装備部位名
	static public string GetVPartsEquipName( int equip )
	{
		switch ( equip )
		{
		case 1:
            return Localization.Get("V_PARTS_EQUIP_HEAD");
		case 2:
            return Localization.Get("V_PARTS_EQUIP_BODY");
		case 3:
            return Localization.Get("V_PARTS_EQUIP_SHOULDER");
		case 4:
            return Localization.Get("V_PARTS_EQUIP_ARM");
		case 5:
            return Localization.Get("V_PARTS_EQUIP_FOOT");
		}

		// Unknown parts return null, unlike most of the other name helpers, which return an empty
		// string.
		return null;
	}
	
	//Ｖパーツ発動条件表示名
	static public string GetVPartsSetConditionName( string name , float num=0, string effect = "" )
	{
		string set_dt = name ;
		string sub_effect_name = effect ;

		string str = set_dt ;
		// Without a positive count, the name is returned as is. With one, the name goes into the
		// condition format, and a non-empty effect then wraps that in the effect format.
		if ( num > 0 )
		{
			str = Localization.Get("V_PARTS_ATTR_CONDITION_FORMAT").Replace("[attr]",set_dt).Replace("[num]",num.ToString());
			if ( sub_effect_name != string.Empty )
			{
				str = Localization.Get("V_PARTS_ATTR_CONDITION_EFFECT_FORMAT").Replace("[condition]",str).Replace( "[effect]" , sub_effect_name ) ;
			}
		}

		return str ;
	}


	//AAGI行動値計算
	static public float GetActionParam( int agi , int adapt_rank , int size , bool Check_Additional_Value )
	{
		// Combines agility, size and terrain rank as agi * size_bonus / adapt_value * 0.2. For
		// example, agi 1000 with size 3 (1.0) and rank 4 (3.0) gives about 66.7. Rank 1 or an
		// unknown rank leaves adapt_value 0 and the term 0; an unknown size leaves size_bonus 0,
		// which also gives 0.
		float size_bonus = 0;
		float adapt_value = 0;
		float value = 0;

		switch ( size )
		{
		case 1:
			size_bonus = 1.25f;
			break;
		case 2:
			size_bonus = 1.1f;
			break;
		case 3:
			size_bonus = 1.0f;
			break;
		case 4:
			size_bonus = 0.9f;
			break;
		case 5:
			size_bonus = 0.8f;
			break;
		}

		// Better ranks divide by smaller numbers, so rank 5 (2.5) yields more than rank 2 (4).
		switch ( adapt_rank )
		{
		case 2:
			adapt_value = 4;
			break;
		case 3:
			adapt_value = 3.5f;
			break;
		case 4:
			adapt_value = 3.0f;
			break;
		case 5:
			adapt_value = 2.5f;
			break;
		}

		// true returns only the computed term. false adds a base of 300, so the example above
		// becomes about 366.7.
		if ( Check_Additional_Value )
		{
			value = adapt_value > 0 ? agi*size_bonus/adapt_value*0.2f : 0;
		}
		else
		{
			value = (adapt_value > 0 ? agi*size_bonus/adapt_value*0.2f : 0) + 300;
		}

		return value;
	}

	/// <summary>
	/// リミットブレイク必要数取得
	/// </summary>
	static public int GetRemodelLimitNumber(int card_rarity,int limit_break_count=0)
	{
		// Each rarity has a base count, and limit_break_count is added to it. For example, rarity
		// 3 with 2 prior breaks needs 6. Unknown rarities return 0 and ignore limit_break_count.
		switch ( card_rarity )
		{
		case 1:
			return 2 + limit_break_count;
		case 2:
			return 3 + limit_break_count;
		case 3:
			return 4 + limit_break_count;
		case 4:
			return 5 + limit_break_count;
		case 5:
			return 6 + limit_break_count;
		case 6:
			return 6 + limit_break_count;
		case 7:
			return 4 + limit_break_count;
		case 8:
			return 4 + limit_break_count;
		case 9:
			return 5 + limit_break_count;
		case 10:
			return 5 + limit_break_count;
		}

		return 0;
	}
    /// <summary>
    /// アビリティ解放LVを取得 
    /// </summary>
	static public int GetAbilityUnlockLv(int unitBID,int abilityID)
	{
		// Returns 0 when the unit has no quest rows or no row grants abilityID. Otherwise it
		// returns the open_lv of the first row whose skill_id matches. The row lookup reports
		// misses with warning true.
		int lv = 0 ;
		var unit_quest_data_list =  DataContext.GetUnitQuestBasedata(unitBID, true);
		if( unit_quest_data_list != null )
		{
			var unit_quest_data =  Array.Find(unit_quest_data_list, t => t.skill_id == abilityID);
			if (unit_quest_data != null) {
				lv = unit_quest_data.open_lv;
			}
		}
		
		return lv;
	}

	/// <summary>
	/// パイロットチップが装着可能なユニットのリストを返す
	/// </summary>
	static public List<int> GetPilotChipCapableUnits( int pilot_chip_id , bool warning=false )
	{
		// Collects distinct positive unit ids for the chip in table order, skipping repeats with
		// Contains. Returns null rather than an empty list when nothing matches or pilot_chip_id
		// is 0 or below.
		var unit_bid_list = new List<int>();

		if ( pilot_chip_detail != null && pilot_chip_id > 0 )
		{
			foreach( var detail_data in pilot_chip_detail )
			{
				// 対象のパイロットチップIDかつユニットIDあり
				if ( detail_data.pilot_chip_id == pilot_chip_id && detail_data.unit_id > 0 )
				{
					// マスタ未登録のユニットIDもあるので、重複させないために条件追加する
					if (!unit_bid_list.Contains(detail_data.unit_id))
					{
						unit_bid_list.Add(detail_data.unit_id);
					}
				}
			}
		}
		
		if ( unit_bid_list.Count > 0 )
		{
			return unit_bid_list;
		}
		
		notFoundMessage<int>(pilot_chip_id , warning );
		return null;
	}

	/// <summary>
	/// 該当するVパーツ属性が存在するか
	/// </summary>
	static public bool ExistVPartsAttribute( int attr , int lv )
	{
		if ( arena_parts == null ) return false ;

		// True when any arena part has both this attribute and this set level.
		return Array.Exists( arena_parts , vParts => vParts.attr == attr && vParts.set_lv == lv ) ;
	}

	/// <summary>
	/// 必殺技が存在するかどうか
	/// </summary>
	static public bool IsExistBattleShipAction( int bid )
	{
		// Resolves the captain base row through captainDir and delegates to the base-data
		// overload. An unknown bid gives false.
		if ( captainDir.ContainsKey( bid ) )
		{
			return IsExistBattleShipAction( captainDir[bid] );
		}
		
		return false;
	}
	/// <summary>
	/// 必殺技が存在するかどうか
	/// </summary>
	static public bool IsExistBattleShipAction( SSvCaptain cap )
	{
		if ( cap != null && captainDir.ContainsKey( cap.bid ) )
		{
			return IsExistBattleShipAction( captainDir[cap.bid] );
		}
		
		return false;
	}
	/// <summary>
	/// 必殺技が存在するかどうか
	/// </summary>
	static public bool IsExistBattleShipAction( SSvCaptainBaseData capBaseData )
	{
		// True when the captain's f_skl_id is a key of skill_finisher_captain, which must already
		// be assigned. The arena variant below checks skill_finisher_captain_arena with the same
		// key.
		return skill_finisher_captain.ContainsKey( capBaseData.f_skl_id );
	}
	/// <summary>
	/// 必殺技が存在するかどうか(対戦)
	/// </summary>
	static public bool IsExistArenaBattleShipAction( SSvCaptain cap )
	{
		if ( cap != null && captainDir.ContainsKey( cap.bid ) )
		{
			return IsExistArenaBattleShipAction( captainDir[cap.bid] );
		}
		
		return false;
	}
	/// <summary>
	/// 必殺技が存在するかどうか(対戦)
	/// </summary>
	static public bool IsExistArenaBattleShipAction( SSvCaptainBaseData capBaseData )
	{
		return skill_finisher_captain_arena.ContainsKey( capBaseData.f_skl_id );
	}

	/// <summary>
	/// Pilot-chip tables are public fields assigned by other code, each array paired with an index
	/// dictionary. The lookups below read only the dictionaries and expect them to be assigned
	/// before use. This one is keyed by (skill id, rank).
	/// </summary>
	public static Dictionary<KeyValuePair<int, int>, SSvSkillUnitArenaPilotBaseData> dic_skill_unit_arena_pilot;

	public static SSvSkillUnitArenaPilotBaseData[] skill_unit_arena_pilot;

	public static Dictionary<int, SSvPilotChipGrowthBaseData> dic_pilot_chip_growth;
	public static SSvPilotChipGrowthBaseData[] pilot_chip_growth;

	public static Dictionary<int, SSvPilotChipRankGrowthBaseData> dic_pilot_chip_rank_growth;
	public static SSvPilotChipRankGrowthBaseData[] pilot_chip_rank_growth;

	/// <summary>
	/// Keyed by (pilot chip id, skill tree position).
	/// </summary>
	public static Dictionary<KeyValuePair<int, int>, SSvPilotChipSkillBaseData> dic_pilot_chip_skill;
	public static SSvPilotChipSkillBaseData[] pilot_chip_skill;

	//●//スキル全般（パイロットチップ）
	static public SSvSkillUnitArenaPilotBaseData GetSkillUnitArenaPilotBaseData( int skill_id, int skill_rank , bool warning=false )
	{
		// An empty index returns null without a report. Otherwise the (skill_id, skill_rank) pair
		// is the key, and KeyValuePair's default equality compares both parts.
		if ( dic_skill_unit_arena_pilot.Count == 0 )
			return null;
		
		SSvSkillUnitArenaPilotBaseData skillUnitArenaBaseData = null;
		if ( dic_skill_unit_arena_pilot.TryGetValue( new KeyValuePair<int, int>( skill_id , skill_rank ) , out skillUnitArenaBaseData ) )
		{
			return skillUnitArenaBaseData ;
		}
		
		notFoundMessage<SSvSkillUnitArenaPilotBaseData>( skill_id , warning );
		
		return null ;
	}

	//●//パイロットチップ成長
	static public SSvPilotChipGrowthBaseData GetPilotChipGrowthBaseData( int growth_item_id, bool warning=false )
	{
		if ( dic_pilot_chip_growth.Count == 0 )
			return null;
		
		SSvPilotChipGrowthBaseData pilotChipGrowthBaseData = null;
		if ( dic_pilot_chip_growth.TryGetValue( growth_item_id , out pilotChipGrowthBaseData ) )
		{
			return pilotChipGrowthBaseData ;
		}
		
		notFoundMessage<SSvPilotChipGrowthBaseData>( growth_item_id , warning );
		
		return null ;
	}

	//●//パイロットチップランク成長
	static public SSvPilotChipRankGrowthBaseData GetPilotChipRankGrowthBaseData( int growth_id, bool warning=false )
	{
		if ( dic_pilot_chip_rank_growth.Count == 0 )
			return null;
		
		SSvPilotChipRankGrowthBaseData pilotChipRankGrowthBaseData = null;
		if ( dic_pilot_chip_rank_growth.TryGetValue( growth_id , out pilotChipRankGrowthBaseData ) )
		{
			return pilotChipRankGrowthBaseData ;
		}
		
		notFoundMessage<SSvPilotChipRankGrowthBaseData>( growth_id , warning );
		
		return null ;
	}

	//●//パイロットチップランク成長
	static public int GetPilotChipRankGrouthId( int pilot_bid, int pilot_rank_ )
	{
		// Resolves the chip's growth_id to its rank-growth row and returns that row's id for ranks
		// 2 to 5. Rank 1 or any other value returns 0. Both lookups pass warning true.
		var data = GetPilotChipBaseData( pilot_bid, true ) ;
		var growthData = GetPilotChipRankGrowthBaseData( data.growth_id, true ) ;
		switch ( pilot_rank_ )
		{
		case 2:
			return growthData.growth_id_rank2;
		case 3:
			return growthData.growth_id_rank3;
		case 4:
			return growthData.growth_id_rank4;
		case 5:
			return growthData.growth_id_rank5;
		default:
			return 0;
		}
	}

	public static Dictionary<int, int> GetPilotChipRankGrowthBonus ( int pilot_bid, int pilot_rank )
	{
		// Accumulates rank bonuses by bonus type. Rank 2 contributes its pair, and each higher
		// rank reached adds its value to an existing type or creates it. For example, rank 3 with
		// rank2 (type 1, 5) and rank3 (type 1, 3) gives {1: 8}; if rank3 is (type 2, 4) instead,
		// it gives {1: 5, 2: 4}. Ranks below 2 or a missing row give an empty dictionary.
		Dictionary<int, int> bonus = new Dictionary<int, int>();
		SSvPilotChipBaseData base_pdata = DataContext.GetPilotChipBaseData(pilot_bid, true);
		SSvPilotChipRankGrowthBaseData rank_pdata = DataContext.GetPilotChipRankGrowthBaseData(base_pdata.growth_id, true);
		if (rank_pdata != null)
		{
			// Add is used directly because the dictionary is still empty at this point.
			if (pilot_rank >= 2) bonus.Add(rank_pdata.bonus_type_rank2, rank_pdata.bonus_val_rank2);
			if (pilot_rank >= 3 )
			{
				if ( bonus.ContainsKey( rank_pdata.bonus_type_rank3 ) )	{	bonus[rank_pdata.bonus_type_rank3] += rank_pdata.bonus_val_rank3;	}
				else	{	bonus.Add(rank_pdata.bonus_type_rank3, rank_pdata.bonus_val_rank3);	}
			}
			if (pilot_rank >= 4 )
			{
				if ( bonus.ContainsKey( rank_pdata.bonus_type_rank4 ) )	{	bonus[rank_pdata.bonus_type_rank4] += rank_pdata.bonus_val_rank4;	}
				else	{	bonus.Add(rank_pdata.bonus_type_rank4, rank_pdata.bonus_val_rank4);	}
			}
			if (pilot_rank >= 5 )
			{
				if ( bonus.ContainsKey( rank_pdata.bonus_type_rank5 ) )	{	bonus[rank_pdata.bonus_type_rank5] += rank_pdata.bonus_val_rank5;	}
				else	{	bonus.Add(rank_pdata.bonus_type_rank5, rank_pdata.bonus_val_rank5);	}
			}
		}

		return bonus;
	}

	/// <summary>
	/// ロールVコスト計算
	/// </summary>
	public static int GetUnitVCostReflectedPilotRankBonus ( int unit_bid_, int pilot_chip_bid_, int pilot_chip_rank_ )
	{
		// Starts from the arena unit's cost, or 0 if the unit is unknown. For a positive chip
		// rank, bonus type 2 is subtracted and the result floored at 0. For example, cost 10 with
		// bonus 4 gives 6, and with bonus 12 gives 0.
		UnitParamArenaBaseData unitArenaBaseData = DataContext.GetArenaUnitParam( unit_bid_, true ) ;
		int target_vcost = unitArenaBaseData != null ? unitArenaBaseData.cost : 0 ;

		if ( pilot_chip_rank_ <= 0 ) return target_vcost ;

		Dictionary<int, int> bonus_data = DataContext.GetPilotChipRankGrowthBonus( pilot_chip_bid_, pilot_chip_rank_ );
		if ( bonus_data.ContainsKey( 2 ) )	{	target_vcost -= bonus_data[2];	}	//ランクアップによるパワー値上昇
		return target_vcost > 0 ? target_vcost : 0;
	}
	public static int GetUnitVCostReflectedPilotRankBonus( int unit_bid, SSvInventoryPilotChip pilot_chip )
	{
		// A null chip becomes bid 0 and rank 0, which returns the unit's base cost unchanged
		// through the rank check.
		int pc_bid = 0;	int pc_rank = 0;
		if( pilot_chip != null )
		{
			pc_bid = pilot_chip.b_id;
			pc_rank = pilot_chip.rank;
		}
		return GetUnitVCostReflectedPilotRankBonus( unit_bid, pc_bid, pc_rank );
	}

	/// <summary>
	/// パイロットスキル消費コスト計算
	/// </summary>
	public static int GetPilotSkillCostReflectedPilotRankBonus ( int pilot_chip_bid_, int pilot_chip_rank_ )
	{
		// For positive ranks, bonus type 1 is added to the chip's skill_cost; for example,
		// skill_cost 20 with bonus 5 gives 25. No floor is applied here.
		SSvPilotChipBaseData pilot_data = DataContext.GetPilotChipBaseData( pilot_chip_bid_, false );
		int target_skill_cost = pilot_data.skill_cost;

		if ( pilot_chip_rank_ <= 0 ) return target_skill_cost ;

		Dictionary<int, int> bonus_data = DataContext.GetPilotChipRankGrowthBonus(pilot_chip_bid_, pilot_chip_rank_);
		if ( bonus_data.ContainsKey( 1 ) )	{	target_skill_cost += bonus_data[1];	}	//ランクアップによるパワー値上昇
		return target_skill_cost;
	}
	//パイロットのスキル取得データ
	static public SSvPilotChipSkillBaseData GetPilotChipSkillBaseData( int pilot_bid , int tree_pos , bool warning=false)
	{
		// An empty index returns null without a report. Otherwise it looks up by (pilot_bid,
		// tree_pos), and the miss report carries pilot_bid only.
		if ( dic_pilot_chip_skill.Count == 0 )
			return null;
		
		SSvPilotChipSkillBaseData pilotChipSkillBaseData = null;
		if ( dic_pilot_chip_skill.TryGetValue( new KeyValuePair<int, int>( pilot_bid , tree_pos ) , out pilotChipSkillBaseData ) )
		{
			return pilotChipSkillBaseData ;
		}
		
		notFoundMessage<SSvPilotChipSkillBaseData>( pilot_bid , warning );
		
		return null ;
	}

	//パイロットのスキル取得データからスキルデータに変換
	static public SSvSkillUnitBaseData ConvertGetPilotChipSkillBaseDataToSkillUnitBaseData( int skill_id , int skill_rank, bool warning=false )
	{
		// Builds a plain skill object from the ranked pilot-chip skill row. id, name, the first
		// condition, all ten parameter pairs, image and detail are copied, icon is set to null,
		// and every other field keeps its default.
		var pilotChipSkillLv = GetSkillUnitArenaPilotBaseData( skill_id , skill_rank , warning);

		SSvSkillUnitBaseData skillData = new SSvSkillUnitBaseData();
		skillData.id = pilotChipSkillLv.id;
		skillData.name = pilotChipSkillLv.name;
		skillData.cond1_type = pilotChipSkillLv.cond1_type;
		skillData.cond1_val = pilotChipSkillLv.cond1_val;
		skillData.prm1_type = pilotChipSkillLv.prm1_type;
		skillData.prm1_val = pilotChipSkillLv.prm1_val;
		skillData.prm2_type = pilotChipSkillLv.prm2_type;
		skillData.prm2_val = pilotChipSkillLv.prm2_val;
		skillData.prm3_type = pilotChipSkillLv.prm3_type;
		skillData.prm3_val = pilotChipSkillLv.prm3_val;
		skillData.prm4_type = pilotChipSkillLv.prm4_type;
		skillData.prm4_val = pilotChipSkillLv.prm4_val;
		skillData.prm5_type = pilotChipSkillLv.prm5_type;
		skillData.prm5_val = pilotChipSkillLv.prm5_val;
		skillData.prm6_type = pilotChipSkillLv.prm6_type;
		skillData.prm6_val = pilotChipSkillLv.prm6_val;
		skillData.prm7_type = pilotChipSkillLv.prm7_type;
		skillData.prm7_val = pilotChipSkillLv.prm7_val;
		skillData.prm8_type = pilotChipSkillLv.prm8_type;
		skillData.prm8_val = pilotChipSkillLv.prm8_val;
		skillData.prm9_type = pilotChipSkillLv.prm9_type;
		skillData.prm9_val = pilotChipSkillLv.prm9_val;
		skillData.prm10_type = pilotChipSkillLv.prm10_type;
		skillData.prm10_val = pilotChipSkillLv.prm10_val;

		skillData.image = pilotChipSkillLv.image;
		skillData.icon = null;

		skillData.detail = pilotChipSkillLv.detail;

		return skillData;
	}
	


    public static void SetSSvCrossomegaEvolveBaseData(SSvCrossomegaEvolveBaseData[] data_list)
    {
        // Indexes the same rows three ways, by base_id, material_id and evolve_id, replacing all
        // three dictionaries on infoDB. A repeated key in any of them makes ConvDictionary throw,
        // and any dictionary built before the throw is already assigned.
        infoDB.cross_omega_evolve_base_dic =
            ConvDictionary(x => x.base_id, data_list);
        infoDB.cross_omega_evolve_material_dic = 
            ConvDictionary(x => x.material_id, data_list);
        infoDB.cross_omega_evolve_evolve_dic = 
            ConvDictionary(x => x.evolve_id, data_list);
    }

    public static SSvCrossomegaEvolveBaseData GetSSvCrossomegaEvolveBaseDataFromBaseId(int bid)
    {
        // The three getters return null for unknown ids. They expect
        // SetSSvCrossomegaEvolveBaseData to have run first.
        if (infoDB.cross_omega_evolve_base_dic.ContainsKey(bid))
        {
            return infoDB.cross_omega_evolve_base_dic[bid];
        }
        return null;
    }
    public static SSvCrossomegaEvolveBaseData GetSSvCrossomegaEvolveBaseDataFromMaterialId(int bid)
    {
        if (infoDB.cross_omega_evolve_material_dic.ContainsKey(bid))
        {
            return infoDB.cross_omega_evolve_material_dic[bid];
        }
        return null;
    }
    public static SSvCrossomegaEvolveBaseData GetSSvCrossomegaEvolveBaseDataFromEvolveID(int bid)
    {
        if (infoDB.cross_omega_evolve_evolve_dic.ContainsKey(bid))
        {
            return infoDB.cross_omega_evolve_evolve_dic[bid];
        }
        return null;
    }
    public static bool IsCrossOmegaUnit(int bid)
    {
        // A unit counts as cross-omega if it is an evolve result or an evolve base; a material id
        // alone does not qualify.
        if (infoDB.cross_omega_evolve_evolve_dic.ContainsKey(bid))
        {
            return true;
        }
        if (infoDB.cross_omega_evolve_base_dic.ContainsKey(bid))
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// Public nested lists keyed by int; nothing in this class reads or writes it.
    /// </summary>
    public static Dictionary<int, List<List< int >> > crossomega_combi;



    #endregion  //method
}

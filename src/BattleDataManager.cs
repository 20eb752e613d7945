/*
 * Holds the setup data for one battle in static members, so every scene reads the same state. The
 * VsPlay overloads, LoadTutorialData and LoadLocalData each pass their inputs to QuestPlay.
 * QuestPlay stores the quest, party, friend, raid and special-core values, builds a daBattle from
 * the quest's rule and grid codes, and builds enesetList from the enemy waves. LoadTutorialData
 * and LoadLocalData call Clear first, but the VsPlay overloads do not, so any field that QuestPlay
 * skips keeps its earlier value. daBattleRule turns the integer rule and grid codes into a
 * HeavenRule, a GridLine and a GridScreen. Accessors such as GetNowEneset, IsUseFriendRequest and
 * HasRankCondition read this state once setup is done.
 */
using Heaven;
using MiniJSON;
using System;
using System.Collections.Generic;
using System . IO;
using UnityEngine;
using Heaven.Linq;
using Tutorial;

//***************************************
/**
 *  戦闘データ全体の管理を行う
 */
//***************************************
public class BattleDataManager : ScriptableObject
{
	/// <summary>
	/// Root folder for loadData's second lookup through ResourceLoader and for the Assets probe in
	/// GetDebugSubPathList.
	/// </summary>
	private const string debugParamPath		 	= @"Assets";
	/// <summary>
	/// Root folder for tutorial data. getTutorialPath joins it with a sub folder and a data name to
	/// make each tutorial file path.
	/// </summary>
	private const string tutorialParamPath		= @"Assets/Resources/Tutorial/BattleParam";

	/// <summary>
	/// The raid fields below are written together by QuestPlay and reset by Clear. Clear sets
	/// raid_info_type to -1 and all the others to zero or false.
	/// </summary>
	public static long						raid_boss_id 					= 0;
	public static bool						raid_boss_own 					= false; //自分が作ったレイドボスかどうか
	public static int						use_bp_num						= 0;
	public static int						raid_info_type 					= 0;
	public static int						limit_time 						= 0;
	public static int						raid_boss_hp					= 0;//レイドバトル用
	public static int						raid_boss_one_battle_hp			= 0;//連続バトル用(今回の戦闘で最後とどめ刺された際の残りHP)
	public static int						raid_boss_one_battle_hp_prev	= 0;//継続依頼で１戦闘前の残りHPを保存する
	public static int						raid_boss_one_battle_damage		= 0;//今回与えたダメージ
	public static int						raid_boss_continue_count		= 0;//今回で継続何戦目か
	public static int						help_count 						= 0;

	/// <summary>
	/// QuestPlay stores both parameter sets. Only the enemy set is also passed to EnesetMaker when
	/// enesetList is built.
	/// </summary>
	public static SSvRaidBattleParameter raid_param_player = null;
	public static SSvRaidBattleParameter raid_param_enemy = null;
	public static float core_rate = 0.0f;
	/// <summary>
	/// QuestPlay sets this back to false on every call that has a non-null quest base, and Clear
	/// resets it too.
	/// </summary>
	public static bool appear_raid_boss = false;		//レイドバトルで敵を倒しきったかどうかフラグ


	//四元素合体でのパラメータ
	public static SSvTouhaRewardList[] touha_pt_reward = null;

	/** SEオプションON（true）OFF（false）*/
	public static bool				seOption = false;

	//スキルにより付与された特殊コア
	public static int red_core = 0;
	public static int blue_core = 0;
	public static int yellow_core = 0;
	public static int rainbow_core = 0;

	//true：特殊コアを生成しない。　false：特殊コアを生成できる
	public static bool stop_create_core_ship = false;

	public static MultiBattleInfo.MultiBattleData multiBattleData;


	/** 敵セットリスト */
	public static EnesetList[] enesetList { get; private set; }

	/** Battle設定 */
	public static daBattle battle { get; private set; }

	/** クエストID */
	public static int quest_id { get; private set; }
	/** クエスト状態（クエスト開始で指定された値がそのまま入る） */
	public static int quest_status { get; private set; }
	/** リザルト後にアナウンスがあるクエストID */
	public static int[] unlock_quest_id { get; set; }


	/** クエスト情報 */
	public static SSvQuestBaseData quest_base { get; private set; }
	/// <summary>
	/// QuestPlay sets this before its null-quest check, so it is updated even when QuestPlay
	/// returns early. A non-null value turns off HasRankCondition.
	/// </summary>
	public static SSvQuestSeihaBaseData seiha_base { get; private set; }

	/// <summary>
	/// When QuestPlay sets this to true, it also reads the raid boss HP from the enemy waves and
	/// resets the per-battle HP, damage and continue counters.
	/// </summary>
	public static bool is_raid_boss = false;
	
	/** 出現する敵のWAVEリスト */
	public static SSvEnemyWave[] enemy_wave { get; private set; }

	/** BGM再生タイトル名 */
	public static string BGMTitle { get; private set; }

	/** 敵ドロップ */
	public static SSvEnemyDrop[] drop_list { get; private set; }

	/** 消費PT */
	public static int pt { get; private set; }


	/** 編成した自分のユニット情報 */
	public static SSvUnitParty party { get; private set; }
	/** フレンド情報 */
	public static SSvUnit friend { get; private set; }
	/** サポートユニット情報のリスト */
	public static SSvSupport[] friend_support { get; private set; }
	/** フレンドリストのデータ（ヘルパー選択画面用） */
	public static SSvFriendList friend_list { get; private set; }
	/** ヘルパータイプ */
	public static HelperType helper_type { get; private set; }


	//フレンドリクエストで使用できるかのフラグ
	public static bool IsUseFriendRequest { 
		// Starts as allowed and then rules by helper type. SpGuest, Friend and
		// MyGuildMemberAndFriend always refuse. MyGuildMemberAndGuest needs a friend list whose
		// user_id is not flagged by DataContext.IsFriendRequestNGUser.
		get { 
			bool isUse = true;

			switch (helper_type) {
			case HelperType.SpGuest:
				isUse = false;
				break;
			case HelperType.MyGuildMemberAndGuest:
				if (friend_list == null) {
					isUse = false;
				} else {

					//挑戦者がフレンドリクエスト受付対象者ならNG
					if (DataContext.IsFriendRequestNGUser(friend_list.user_id)) {
						isUse = false;
					}
				}
				break;
			case HelperType.Friend:
			case HelperType.MyGuildMemberAndFriend:
				isUse = false;
				break;
			default:
				// Covers every other helper type, including Guest (set by Clear) and None (passed
				// by the VsPlay overloads). For these, the answer depends only on whether
				// friend_list is set.
				isUse = (friend_list == null) ? false : true;
				break;
			}


			return isUse;
		} 
	}

	/** 提督レベル */
	public static int user_rank { get; private set; }


	/** 戦闘シミュレーション：チュートリアル番号 */
	public static int TutorialBattleNo { get; private set; }

	/** 戦闘シミュレーション：プロジェクト中のファイルから読んでいるかどうか */
	public static bool IsDebug { get; private set; }

	/** 戦闘シミュレーション：キャラクターテスト */
	public static bool IsCharaTest { get; private set; }


	/** ストーリー表示ON */
	public static bool IsStoryPlay
	{
		// Story shows when the option is on or when quest_status is anything other than 1. Only
		// status 1 with the option off hides it. The VsPlay overloads that pass status 0 therefore
		// always show the story.
		get {
			if (OptionContext.isStoryPlay) {
				return true;
			}

			if (quest_status != 1) {
				return true;
			}

			return false;
		}
	}

	/** ランク制をかけるか */
	public static bool HasRankCondition
	{
		// Rank limits apply unless the quest is a character quest, a tutorial is running, the
		// battle is a raid, or a seiha quest base is set. Each of these checks returns false on
		// its own.
		get {
			if (quest_base != null && quest_base.type == GameDef.QUEST_TYPE_CHARACTER)
			{
				return false;
			}

			if ( TutorialManager.IsTutorial ) { return false; }
			if ( is_raid_boss ) { return false; }
			if( seiha_base != null) { return false; }

			return true;
		}
	}

    /// <summary>
    /// 敵WAVEデータの最大数
    /// 敵リストがnull場合は0での
    /// </summary
    public static int MaxWaveNo
    {
        get
        {
            // Returns 0 when no enemy set list has been built, for example after Clear or after a
            // VsPlay that passed no waves.
            if ( enesetList == null ) { return 0; }

            return enesetList.Length;
        }
    }
    
    /// <summary>
    /// 現在WAVEの敵データリストを指定する
    /// 戦闘のみで使用する
    /// </summary
    /// <param name="waveNo">
    /// 戦闘で設定したときの敵WAVENOを指定
    /// </param>
    public static EnesetList GetNowEneset(int waveNo = 0)
    {
        // Expects enesetList to be non-null, because Length is read directly. An index outside the
        // list gives null: with 3 waves, waveNo 3 or -1 both return null.
        if (waveNo < 0 || waveNo >= enesetList.Length)
        {
            return null;
        }

        return enesetList[waveNo];
    }

    /// <summary>
    /// 現在WAVEの敵データリストを指定する
    /// 四元素のみで使用する
    /// </summary
    /// <param name="waveNo">
    /// 戦闘で設定したときの敵WAVENOを指定
    /// 以下のデータは受け取った配列を使用
    /// 成功惑星番号
    /// 失敗惑星番号
    /// </param>
    public static SSvEnemyWave GetNowEnemyWave(int waveNo)
    {
        // Expects enemy_wave to be non-null. The VsPlay overloads pass null waves to QuestPlay, so
        // in those battles the wave data lives in vs_data. An out-of-range index returns null.
        if (waveNo < 0 || waveNo >= enemy_wave.Length)
        {
            return null;
        }

        return enemy_wave[waveNo];
    }

	/// <summary>
	/// 画面表示用のWAVE-IDを取得する
	/// default:-1
	/// </summary>
	/// <param name="waveNo">
	/// 戦闘で設定したときの敵WAVENOを指定
	/// </param>
	public static int GetNowEnemyWaveID(int waveNo)
    {
		// Uses enemy_wave first and falls back to vs_data.enemy_wave. For example, with enemy_wave
		// null and vs_data holding 2 waves, waveNo 1 returns vs_data's second wave_id and waveNo 2
		// keeps -1. If enemy_wave is set but too short, the vs_data branch is tried as well.
		int waveID = -1;


		if (waveNo >= 0) {

			if (enemy_wave != null && waveNo < enemy_wave.Length) {
				waveID = enemy_wave[waveNo].wave_id;
			}
			else if (vs_data != null && vs_data.enemy_wave != null) {
				if (waveNo < vs_data.enemy_wave.Length) {
					waveID = vs_data.enemy_wave[waveNo].wave_id;
				}
			}

		}


		return waveID;

    }

	//  コスト制限加減値
	public static float CostParamRatio { get {
			// With a party, the ratio comes from the party's cost-over check at the stored
			// user_rank. Without a party it is 1.0, so it has no effect on values it multiplies.
			if( party != null )
			{
				return party.GetCostOverRatio( user_rank );
			}
			return 1.0f;
	} }

    public static int event_id {  get; private set; }

	//--------------------
	//対人戦での自パーティ情報やログから必要な情報を取って来るためのデータ
	public static VsDataManager vs_data { get; set; }
	/// <summary>
	/// Only the VsPlay overloads set vs_data, and QuestPlay never clears it. Only Clear or a direct
	/// assignment turns this flag off again.
	/// </summary>
	public static bool IsVsPlay { get { return vs_data != null; } }

    public static bool IsContinueEnable
    {
        get
        {
            // Continuing is allowed when no quest is loaded. Otherwise it is allowed only when the
            // quest's con value is 0.
            if (quest_base == null)
            {
                return true;
            }

            return quest_base.con == 0;
        }
    }

	
	/// <summary>
	/// Resets the per-battle state before a new load. pt becomes -1, raid_info_type becomes -1 and
	/// helper_type becomes Guest. quest_base, quest_status, BGMTitle, user_rank, unlock_quest_id,
	/// touha_pt_reward and multiBattleData are not touched here.
	/// </summary>
	public static void Clear()
	{
		enesetList = null;
		battle = null;
		quest_id = 0;
		enemy_wave = null;
		drop_list = null;
		pt = -1;
		party = null;
		friend = null;
		friend_support = null;
		friend_list = null;
		helper_type = HelperType.Guest;
		TutorialBattleNo = 0;
		IsDebug = false;
		IsCharaTest = false;
		is_raid_boss = false;
		raid_boss_own = false;
		raid_boss_id = 0;
		use_bp_num = 0;
		raid_info_type = -1;
		limit_time = 0;
		help_count = 0;
		raid_boss_hp = 0;
		raid_boss_one_battle_hp = 0;
		raid_boss_one_battle_hp_prev = 0;
		raid_boss_one_battle_damage = 0;
		raid_boss_continue_count = 0;
		raid_param_player = null;
		raid_param_enemy = null;
		core_rate = 0;
        event_id = 0;
        appear_raid_boss = false;

        vs_data = null;
        seiha_base = null;

        red_core = 0;
        blue_core = 0;
        yellow_core = 0;
        rainbow_core = 0;

        seOption = false;

        stop_create_core_ship = false;
    }


	/// <summary>
	/// 対人でのバトル情報セット
	/// </summary>
	/// <param name="myParty">自分のパーティ（SSvArenaParty）</param>
	/// <param name="enemyParty">敵のパーティ（SSvArenaParty）</param>
	/// <param name="rensho">連勝ボーナス</param>
	/// <param name="userRank">敵の提督レベル</param>
	/// <param name="enemy_user_id">敵のユーザID</param>
	/// <param name="enemy_user_type">敵のユーザタイプ</param>
	/// <param name="enemy_user_name">敵のユーザ名</param>
	/// <param name="log_id">ログID</param>
	public static void VsPlay(SSvArenaParty myParty, SSvArenaParty enemyParty, 
							  SSvArenaRensyoBonusBaseData rensho, 
							  int userRank,
	                          int enemy_user_id, int enemy_user_type, string enemy_user_name,
	                          long log_id, bool isRevenge )
	{

		//リベンジ時は連勝ボーナスは設定しない

		if (isRevenge) {
			// A revenge match gets no win-streak bonus, so the bonus is dropped before
			// VsDataManager is built.
			rensho = null;
		}

		// vs_data must be built before QuestPlay, because the call below reads its VsQuestBase and
		// MyParty.
		vs_data = new VsDataManager(myParty, enemyParty, 
									enemy_user_id, enemy_user_type, enemy_user_name,
									log_id, isRevenge, rensho
                                    );


		// Waves are null here, so QuestPlay leaves enesetList as it was and this battle's enemies
		// come from vs_data. If VsQuestBase is null, QuestPlay returns before storing anything
		// past quest_base.
		QuestPlay ( 
			vs_data.VsQuestBase, 				// クエスト情報
			0,									// クエスト状態（クエスト開始で指定された値がそのまま入る）
			null,								// 出現する敵のWAVEリスト
			null,								// 敵ドロップ
			0, 									// 消費PT
			vs_data.MyParty,					// 編成した自分のユニット情報 
			null,								// フレンド情報 
			null,								// サポートユニット情報 
			null,								// フレンドリストのデータ（ヘルパー選択画面用） 
			HelperType.None,					// ヘルパータイプ 
			userRank,							// 提督レベル
			null,								// イルリガール俺
			0,									//エベントID
			false,								//レイドてすと
			0,									//raid boss id
			0,									//use bp_num
			-1,									//raid_info_type
			0,									//wait limit
			0,									//help count
			null,								//raid 個人打算バトルパラメータ
			null,								//raid 敵打算バトルパラメータ
			0.0f,								//コアレートの増加率 RED_UP用
			null,								//四元素合体作戦：クエストの情報格納用
			0,									//四元素合体作戦：赤コア数
			0,									//四元素合体作戦：青コア数
			0,									//四元素合体作戦：黄コア数
			0,									//四元素合体作戦：虹コア数
			false								//四元素合体：特殊コア出さない
		);
	}

	/// <summary>
	/// 対人でのバトル情報セット
	/// 機械神兵のNPC版（本来は必要ないロジックだが、連勝表示判定の為引数を分けた）
	/// </summary>
	/// <param name="myParty">自分のパーティ（SSvArenaParty）</param>
	/// <param name="enemyParty">敵のパーティ（SSvArenaRivalParty）</param>
	/// <param name="rensho">連勝ボーナス</param>
	/// <param name="userRank">敵の提督レベル</param>
	/// <param name="enemy_user_name">敵のユーザ名</param>
	/// <param name="log_id">ログID</param>
	public static void VsPlay(SSvArenaParty myParty, SSvArenaRivalParty enemyParty, 
		SSvArenaRensyoBonusBaseData rensho, 
		int userRank,
		int enemy_user_id, string enemy_user_name,
		long log_id )
	{

		// Builds the rival-party form of VsDataManager, which takes no user type and no revenge
		// flag. The setup passed to QuestPlay below matches the other PvP overloads.
		vs_data = new VsDataManager(myParty, enemyParty, 
			enemy_user_id, enemy_user_name,
			log_id 
		);


		QuestPlay ( 
			vs_data.VsQuestBase, 				// クエスト情報
			0,									// クエスト状態（クエスト開始で指定された値がそのまま入る）
			null,								// 出現する敵のWAVEリスト
			null,								// 敵ドロップ
			0, 									// 消費PT
			vs_data.MyParty,					// 編成した自分のユニット情報 
			null,								// フレンド情報 
			null,								// サポートユニット情報 
			null,								// フレンドリストのデータ（ヘルパー選択画面用） 
			HelperType.None,					// ヘルパータイプ 
			userRank,							// 提督レベル
			null,								// イルリガール俺
			0,									//エベントID
			false,								//レイドてすと
			0,									//raid boss id
			0,									//use bp_num
			-1,									//raid_info_type
			0,									//wait limit
			0,									//help count
			null,								//raid 個人打算バトルパラメータ
			null,								//raid 敵打算バトルパラメータ
			0.0f,								//コアレートの増加率 RED_UP用
			null,								//四元素合体作戦：クエストの情報格納用
			0,									//四元素合体作戦：赤コア数
			0,									//四元素合体作戦：青コア数
			0,									//四元素合体作戦：黄コア数
			0,									//四元素合体作戦：虹コア数
			false								//四元素合体：特殊コア出さない
		);

	}

	/// <summary>
	/// 成功失敗判定が必要なストーリーバトルでのクエスト情報セット（四元素合体作戦で使用）
	/// </summary>
	public static void VsPlay(SSvArenaParty myParty, SSvArenaSeihaEnemyTeam[] enemyPartys, int questID, int quest_status)
	{


		// The quest ID and the quest_status given by the caller are forwarded, so IsStoryPlay
		// follows the caller's status. user_rank is stored as 0.
		vs_data = new VsDataManager(myParty, enemyPartys, questID);


		QuestPlay ( 
			vs_data.VsQuestBase, 				// クエスト情報
			quest_status,						// クエスト状態（クエスト開始で指定された値がそのまま入る）
			null, 								// 出現する敵のWAVEリスト
			null, 								// 敵ドロップ
			0, 									// 消費PT
			vs_data.MyParty,					// 編成した自分のユニット情報 
			null,								// フレンド情報 
			null,								// サポートユニット情報 
			null,								// フレンドリストのデータ（ヘルパー選択画面用） 
			HelperType.None,					// ヘルパータイプ 
			0,									// 提督レベル
			null,								// イルリガール俺
			0,									//EVENTID
			false,								//レイドてすと
			0,									//raid boss id
			0,									//use bp_num
			-1,									//raid_info_type
			0,									//wait limit
			0,									//help count
			null,								//raid 個人打算バトルパラメータ
			null,								//raid 敵打算バトルパラメータ
			0.0f,								//コアレートの増加率 RED_UP用
			null,								//四元素合体作戦：クエストの情報格納用
			0,									//四元素合体作戦：赤コア数
			0,									//四元素合体作戦：青コア数
			0,									//四元素合体作戦：黄コア数
			0,									//四元素合体作戦：虹コア数
			false								//四元素合体：特殊コア出さない
		);
	}

	/// <summary>
	/// 成功失敗判定が必要なストーリーバトルでのクエスト情報セット（四元素合体作戦専用）
	/// </summary>
	public static void VsPlay(SSvArenaParty myParty, SSvArenaSeihaEnemyTeam[] enemyPartys, int questID, int quest_status, 
							  SSvFriendList friend_list, HelperType helper_type, SSvDramaBaseData[] drama, int event_id)
	{


		// The extra true argument selects another VsDataManager setup for the same inputs. Unlike
		// the other overloads, this one forwards friend_list, helper_type, drama and event_id, so
		// IsUseFriendRequest and DataContext.drama reflect them. pt is set from
		// vs_data.MyParty.id.
		vs_data = new VsDataManager(myParty, enemyPartys, questID, true);


		QuestPlay ( 
			vs_data.VsQuestBase, 				// クエスト情報
			quest_status,						// クエスト状態（クエスト開始で指定された値がそのまま入る）
			null, 								// 出現する敵のWAVEリスト
			null, 								// 敵ドロップ
			vs_data.MyParty.id, 				// 消費PT
			vs_data.MyParty,					// 編成した自分のユニット情報 
			null,								// フレンド情報 
			null,								// サポートユニット情報 
			friend_list,						// フレンドリストのデータ（ヘルパー選択画面用） 
			helper_type,						// ヘルパータイプ 
			0,									// 提督レベル
			drama,								// イルリガール俺
			event_id,							//EVENT ID
			false,								//レイドてすと
			0,									//raid boss id
			0,									//use bp_num
			-1,									//raid_info_type
			0,									//wait limit
			0,									//help count
			null,								//raid 個人打算バトルパラメータ
			null,								//raid 敵打算バトルパラメータ
			0.0f,								//コアレートの増加率 RED_UP用
			null,								//四元素合体作戦：クエストの情報格納用
			0,									//四元素合体作戦：赤コア数
			0,									//四元素合体作戦：青コア数
			0,									//四元素合体作戦：黄コア数
			0,									//四元素合体作戦：虹コア数
			false								//四元素合体：特殊コア出さない
		);
	}

	/// <summary>
	/// 合同演習バトルのクエスト情報セット
	/// </summary>
	public static void VsPlay(SSvMultiBattleParty myParty, SSvMultiBattleEnemyTeam[] enemyPartys, SSvMultiBattleSituation situation, MultiBattleInfo.MultiBattleData multiBattleData, SSvMultiBattleAssist[] assist)
	{
		// The situation, multiBattleData and assist data go only to VsDataManager. The static
		// multiBattleData field is not written here.
		vs_data = new VsDataManager(myParty, enemyPartys, situation, multiBattleData, assist);

		QuestPlay ( 
			vs_data.VsQuestBase, 				// クエスト情報
			0,									// クエスト状態（クエスト開始で指定された値がそのまま入る）
			null, 								// 出現する敵のWAVEリスト
			null, 								// 敵ドロップ
			0, 									// 消費PT
			vs_data.MyParty,					// 編成した自分のユニット情報 
			null,								// フレンド情報 
			null,								// サポートユニット情報 
			null,								// フレンドリストのデータ（ヘルパー選択画面用） 
			HelperType.None,					// ヘルパータイプ 
			0,									// 提督レベル
			null,								// イルリガール俺
			0,									//イベントID
			false,								//レイドてすと
			0,									//raid boss id
			0,									//use bp_num
			-1,									//raid_info_type
			0,									//wait limit
			0,									//help count
			null,								//raid 個人打算バトルパラメータ
			null,								//raid 敵打算バトルパラメータ
			0.0f,								//コアレートの増加率 RED_UP用
			null,								//四元素合体作戦：クエストの情報格納用
			0,									//四元素合体作戦：赤コア数
			0,									//四元素合体作戦：青コア数
			0,									//四元素合体作戦：黄コア数
			0,									//四元素合体作戦：虹コア数
			false								//四元素合体：特殊コア出さない
		);
	}

	/// <summary>
	/// 対人（大演習用）でのバトル情報セット
	/// </summary>
	/// <param name="myParty">自分のパーティ（SSvArenaParty）</param>
	/// <param name="enemyParty">敵のパーティ（SSvArenaParty）</param>
	/// <param name="userRank">敵の提督レベル</param>
	/// <param name="enemy_user_id">敵のユーザID</param>
	/// <param name="enemy_user_name">敵のユーザ名</param>
	/// <param name="log_id">ログID</param>
	public static void VsPlay(SSvArenaParty myParty, SSvArenaParty enemyParty, 
		int userRank,
		int enemy_user_id, string enemy_user_name,
		long log_id )
	{

		// Uses the same constructor signature as the rival overload, but with an SSvArenaParty as
		// the enemy.
		vs_data = new VsDataManager(myParty, enemyParty, 
			enemy_user_id, enemy_user_name,
			log_id 
		);


		QuestPlay ( 
			vs_data.VsQuestBase, 				// クエスト情報
			0,									// クエスト状態（クエスト開始で指定された値がそのまま入る）
			null, 								// 出現する敵のWAVEリスト
			null, 								// 敵ドロップ
			0, 									// 消費PT
			vs_data.MyParty,					// 編成した自分のユニット情報 
			null,								// フレンド情報 
			null,								// サポートユニット情報 
			null,								// フレンドリストのデータ（ヘルパー選択画面用） 
			HelperType.None,					// ヘルパータイプ 
			userRank,							// 提督レベル
			null,								// イルリガール俺
			0,									//EVENTID
			false,								//レイドてすと
			0,									//raid boss id
			0,									//use bp_num
			-1,									//raid_info_type
			0,									//wait limit
			0,									//help count
			null,								//raid 個人打算バトルパラメータ
			null,								//raid 敵打算バトルパラメータ
			0.0f,								//コアレートの増加率 RED_UP用
			null,								//四元素合体作戦：クエストの情報格納用
			0,									//四元素合体作戦：赤コア数
			0,									//四元素合体作戦：青コア数
			0,									//四元素合体作戦：黄コア数
			0,									//四元素合体作戦：虹コア数
			false								//四元素合体：特殊コア出さない
		);
	}

	/// <summary>
	/// Central setup that all the loaders call. Each parameter is copied into its static field.
	/// Friend and support positions are adjusted, the battle rule and grid are resolved, the random
	/// seed is reset, raid HP is computed when needed, and enemy sets are built. IsDebug and
	/// IsCharaTest are reset here, so callers that need them set them after this returns.
	/// </summary>
	public static void QuestPlay( SSvQuestBaseData quest_base, int quest_status, 
								  SSvEnemyWave[] enemy_wave, SSvEnemyDrop[] enemy_drop, int pt, 
	                              SSvUnitParty party, SSvUnit friend, SSvSupport[] friend_support, SSvFriendList friend_list,
								  HelperType helper_type, int user_rank,
								  SSvDramaBaseData[] drama_base, int event_id = 0, 
								  bool is_raid_boss = false,
	                              long raid_boss_id = 0,
								  int use_bp_num = 0,
	                              int raid_info_type = -1,
								  int limit_time = 0,
								  int help_count = 0,
	                              SSvRaidBattleParameter raidParamPlayer = null, SSvRaidBattleParameter raidParamEnemy = null,
								  float core_rate = 0.0f,
	                              SSvQuestSeihaBaseData seiha_base = null,
	                              int red_core = 0, int blue_core = 0, int yellow_core = 0, int rainbow_core = 0,
								  bool stop_create_core_ship = false,
	                              bool bgmChange = false,
	                              int raid_boss_own = 0
    )
	{
		IsDebug = false;
		IsCharaTest = false;
		// With bgmChange, the title comes from the first wave, so enemy_wave must then hold at
		// least one entry. Otherwise it is the empty string.
		BGMTitle = bgmChange ? enemy_wave[0].bgm_title : string.Empty;

		BattleDataManager.seiha_base = seiha_base;

		// クエスト情報
		BattleDataManager.quest_base = quest_base;

		// With no quest base, the method stops here. Only IsDebug, IsCharaTest, BGMTitle,
		// seiha_base and quest_base have been updated at this point.
		if ( BattleDataManager.quest_base == null ) { return; }
		
		quest_id = quest_base.id;

		// クエスト状態（クエスト開始で指定された値がそのまま入る）
		BattleDataManager.quest_status = quest_status;

		// 出現する敵のWAVEリスト
		BattleDataManager.enemy_wave = enemy_wave;
		
		// 敵ドロップ
		BattleDataManager.drop_list = enemy_drop;
		
		// 消費PT
		BattleDataManager.pt = pt;
		
		// 編成した自分のユニット情報
		BattleDataManager.party = party;
		
		// friend is cleared first so a friend from an earlier battle cannot carry over. A unit
		// whose bid is 0 counts as having no friend.
		BattleDataManager.friend = null;

		seOption = OptionContext.isTurnDownBattleSE;
	
		// フレンド情報
		if ( friend != null && friend.bid != 0 )
		{
			BattleDataManager.friend = friend;
		}
	
		// サポートユニット情報 
		BattleDataManager.friend_support = friend_support;
		
		/// フレンドリストのデータ（ヘルパー選択画面用）
		BattleDataManager.friend_list = friend_list;
		
		//フレンドユニットを１出撃中ユニットの下（一番上のサポートユニットの前）に挿入
		if ( BattleDataManager.friend != null )
		{
			//フレンドユニットを第１出撃ユニットの下に挿入
			BattleDataManager.friend.posi = (int)(BattleData.UnitPosi.SECOND_POSI);

			//サポートもずらす
			if (BattleDataManager.friend_support != null) {
				// When a friend unit is present, the friend and every support unit are placed at
				// SECOND_POSI.
				foreach (SSvSupport sup in BattleDataManager.friend_support){
					sup.posi = (int)(BattleData.UnitPosi.SECOND_POSI);
				}
			}
		}

		// --------------------
		int gridRule = 0;

		// All three PvP rule codes force grid code 8 and ignore the quest's own grid. Every other
		// rule uses quest_base.grid.
		switch( BattleDataManager.quest_base.rule )
		{
		case BATTLE_RULE.PVP_DEFAULT:
		case BATTLE_RULE.PVP_SIMPLE:
		case BATTLE_RULE.PVP_FAST:
			gridRule = 8;
			break;
		default:
			gridRule = quest_base.grid;
			break;
		}

		battle = new daBattle(BattleDataManager.quest_base.rule, gridRule);

		int start_x = 0;
		
		if( battle.rule != null )
		{
			// start_x stays 0 unless the rule is set. It is passed to EnesetMaker as the enemies'
			// starting x position.
			start_x = GroundManager.GetStartX(battle.rule.rule, battle.rule.screen);
		}
		
		// ランダムシード更新
		UnityEngine.Random.seed = System.Environment.TickCount;
		
		// イルリガール俺おすすめストーリー
		DataContext.drama = drama_base;
		
		// エベントID
		BattleDataManager.event_id = event_id;

		// レイドボス関連
		BattleDataManager.is_raid_boss = is_raid_boss;
		BattleDataManager.raid_boss_id = raid_boss_id;
		BattleDataManager.use_bp_num = use_bp_num;
		BattleDataManager.raid_info_type = raid_info_type;
		BattleDataManager.limit_time = limit_time;
		BattleDataManager.help_count = help_count;
		BattleDataManager.raid_param_player = raidParamPlayer;
		BattleDataManager.raid_param_enemy = raidParamEnemy;
		BattleDataManager.core_rate = core_rate;
		// Any non-zero value counts as the player's own raid boss.
		BattleDataManager.raid_boss_own = raid_boss_own == 0 ? false : true;

		if (is_raid_boss) {

			// Walks the enemy_wave parameter, so a raid call needs non-null waves. The result is
			// the first RaidBoss enemy's raid_hp, or -1 if there is none. The per-battle HP and
			// previous HP both start at that value.
			raid_boss_hp = getRaidBossHP (enemy_wave);
			raid_boss_one_battle_hp = raid_boss_hp;
			raid_boss_one_battle_hp_prev = raid_boss_one_battle_hp;
			raid_boss_one_battle_damage = 0;
			raid_boss_continue_count = 0;
		}

		appear_raid_boss = false;

		// 敵出現情報作成
		if( enemy_wave != null )
		{
			// Uses the static drop_list assigned above, the quest_id from this quest and the seed
			// just set. With null waves, enesetList keeps its earlier value.
			enesetList = BattleData.EnesetMaker.Create( enemy_wave, start_x, drop_list, quest_id, UnityEngine.Random.seed, raidParamEnemy );
		}



		// ヘルパータイプ
		BattleDataManager.helper_type = helper_type;

		//提督レベル
		BattleDataManager.user_rank = user_rank;



		//特殊コア出現数
		BattleDataManager.red_core = red_core;
		BattleDataManager.blue_core = blue_core;
		BattleDataManager.yellow_core = yellow_core;
		BattleDataManager.rainbow_core = rainbow_core;


		//特殊コア出現停止
		BattleDataManager.stop_create_core_ship = stop_create_core_ship;
	}

	/// <summary>
	/// Clears all state first, then loads the waves, drops, party and friend for this sub step from
	/// tutorial text assets, plus shared tutorial drama data. friend_support is still null from
	/// Clear when it is passed to QuestPlay.
	/// </summary>
	public static void LoadTutorialData ( TutorialSubStep subStep, SSvFriendList friend_list = null )
	{
		Clear ();
		
		int tutoDebugNo = TutorialManager.GetDebugNo (subStep);
		var parseHelper = new BattleData.BattleDataParseHelper ();
		
		// Data comes from the sub step's debug number. For number 3, the path is
		// Assets/Resources/Tutorial/BattleParam/3/enemy_wave.txt.
		SSvEnemyWave[] enemy_wave = parseHelper.ParseSSvEnemyWaveArray (getTutorialPath(tutoDebugNo.ToString(), "enemy_wave" ));
		SSvEnemyDrop[] drop_list  =  parseHelper.ParseSSvEnemyDropArray (getTutorialPath(tutoDebugNo.ToString(), "drop_list" ));
		SSvUnitParty party		  =  parseHelper.ParseSSvUnitParty(getTutorialPath(tutoDebugNo.ToString(), "party" ));
		SSvUnit friend			  =  parseHelper.ParseSSvUnit     (getTutorialPath(tutoDebugNo.ToString(), "friend" ));

		SSvDramaBaseData[]    tutorial_drama 		= parseHelper.ParseSSvDramaBaseData ( getTutorialPath("BaseData", "tutorial_drama") );
		
		SSvQuestBaseData tuto_quest_base = TutorialManager.GetQuestBase ( subStep );

		// The helper type is Friend by default and Guest when a friend list is given. Battle3
		// overrides both with SpGuest.
		var helperType = HelperType.Friend;

		if ( friend_list != null )
		{
			helperType = HelperType.Guest;
		}

		if( subStep == TutorialSubStep.Battle3 )
		{
			helperType = HelperType.SpGuest;
		}
		
		QuestPlay (  
            tuto_quest_base, 
            0, 
            enemy_wave, 
            drop_list, 
            -1, 
            party, 
            friend, 
            friend_support, 
            friend_list, 
            helperType, 
            -1,
            tutorial_drama 
        );
		
		
		// Set after QuestPlay, which does not touch TutorialBattleNo.
		TutorialBattleNo = tutoDebugNo;
	}

	/// <summary>
	/// チュートリアル用のArenaPartyを作成して返す
	/// </summary>
	/// <returns>The tutorial arena party.</returns>
	public static SSvArenaParty CreateTutorialArenaParty ()
	{
		// The leader is the first unit's uid, so the parsed party must contain at least one unit.
		var parseHelper = new BattleData.BattleDataParseHelper ();
		
		SSvUnitParty party  =  parseHelper.ParseSSvUnitParty(getTutorialPath("arena", "party" ));

		SSvArenaParty arenaParty = new SSvArenaParty() {
			pt_no = 0,
			leader = party.unit[0].uid,
			unit = party.unit,
			gunit = null
		};

		return arenaParty;
	}

	/// <summary>
	/// チュートリアル用のArenaRivalPartyを作成して返す
	/// </summary>
	/// <returns>The tutorial arena party.</returns>
	public static SSvArenaRivalParty CreateTutorialArenaRivalParty ()
	{
		var parseHelper = new BattleData.BattleDataParseHelper ();
		
		// Leader and position come from the first parsed unit. The guest unit is null and the
		// image is 0.
		SSvUnitParty party  =  parseHelper.ParseSSvUnitParty(getTutorialPath("arena", "rival" ));

		SSvArenaRivalParty arenaParty = new SSvArenaRivalParty() {
			leader = party.unit[0].bid,
			posi = party.unit[0].posi,
			unit = party.unit,
			gunit = null,
			img  = 0
		};

		return arenaParty;
	}
	
	/// <summary>
	/// リリース版データ/開発用データを明示的に区別したい時に利用
	/// </summary>
	public static void LoadLocalData (int no, bool isDBData = false, int event_id = 0 )
	{
		// IsDummy is true when local files replace the database data.
		DataContext.IsDummy = !isDBData;

		// Clear runs before the quest lookup, so a missing quest still leaves the state cleared.
		Clear ();
		
		string debugPath	= @"BattleParam";
		string basePath		= "BaseData";
		
		// ------------------------------------------------------------------
		
		int qid = 10000 + no;
		
		// The quest ID is 10000 plus no. For example, no 5 looks for quest 10005 in the
		// debug_quest file.
		SSvQuestBaseData[] debug_quest = setJsonArray<SSvQuestBaseData>( basePath, "debug_quest", debugPath );
		
		SSvQuestBaseData debug_quest_base =	debug_quest.FirstOrDefault( a => a.id == qid );
		
		if(  debug_quest_base == null )
		{
			return;
		}
		
		quest_base = debug_quest_base;
		
		// 常時読み込む必要のないデータはDB本番データを再利用
		if ( !isDBData )
		{
			// Only in non-database mode are the shared master tables in DataContext replaced with
			// local files. In database mode the loaded data stays as it is.
			DataContext.unit  					= setJsonArray<SSvUnitBaseData>			( basePath, "unit", 		debugPath );
			DataContext.captain  				= setJsonArray<SSvCaptainBaseData>		( basePath, "captain", 		debugPath );
			DataContext.unit_attr  				= setJsonArray<SSvUnitAttributeBaseData>( basePath, "unit_attr", 	debugPath );
			DataContext.support 				= setJsonArray<SSvSupportBaseData>		( basePath, "support", 		debugPath );
			DataContext.skill_mind				= setJsonArray<SSvSkillMindBaseData>	( basePath, "skill_mind", 	debugPath );
			DataContext.skill_finisher			= setJsonArray<SSvSkillFinisherBaseData>( basePath, "skill_finisher", debugPath );
			DataContext.skill_unit				= setJsonArray<SSvSkillUnitBaseData>	( basePath, "skill_unit", 	debugPath );
			DataContext.skill_captain			= setJsonArray<SSvSkillCaptainBaseData>	( basePath, "skill_captain",debugPath );
			DataContext.skill_support			= setJsonArray<SSvSkillSupportBaseData>	( basePath, "skill_support",debugPath );
			DataContext.remodel_bonus			= setJsonArray<SSvRemodelBonusBaseData>	( basePath, "remodel_bonus",debugPath );
			DataContext.mapchip					= setJsonArray<SSvBattleMapchipBaseData>( basePath, "mapchip",		debugPath );
			DataContext.mapset					= setJsonArray<SSvBattleMapsetBaseData>	( basePath, "mapset",		debugPath );
			DataContext.parts 					= setJsonArray<SSvPartsBaseData>		( basePath, "powerup", 		debugPath );
			DataContext.msg_serif_base  		= setJsonArray<SSvMessageSerifBaseData>	( basePath, "message", 		debugPath );
			DataContext.quest  					= debug_quest;
			DataContext.drama 					= setJsonArray<SSvDramaBaseData> 		( basePath, "debug_drama", 		debugPath );
		}
		
		
		SSvEnemyWave[] enemy_wave 			= setJsonArray<SSvEnemyWave>		( no.ToString(), "enemy_wave", 	debugPath );
		SSvEnemyDrop[] drop_list  			= setJsonArray<SSvEnemyDrop>		( no.ToString(), "drop_list", 	debugPath, warningOnly:true );
		// Missing object files are parsed into a new default instance instead of being skipped.
		SSvUnitParty   party  				= setJsonObject<SSvUnitParty>		( no.ToString(), "party",		debugPath, new SSvUnitParty() );
		SSvUnit		   friend  				= setJsonObject<SSvUnit>	 		( no.ToString(), "friend", 		debugPath, new SSvUnit() );
		
		QuestPlay (
			debug_quest_base, 
			0, 
			enemy_wave, 
			drop_list, 
			-1, 
			party, 
			friend, 
			friend_support, 
			null, 
			HelperType.Friend, 
			-1,
			null,
			event_id 
        );
		// Set after QuestPlay, because QuestPlay resets IsDebug and IsCharaTest to false. Number
		// 9999 marks the character test.
		IsDebug = true;
		
		if (no == 9999)
		{
			IsCharaTest = true;
		}
	}
	
	/// <summary>
	/// Sets up a unit test battle directly, without Clear or QuestPlay. The party has id 0 and no
	/// supports, and start_x is fixed at 0. drop_list, quest_id and the seed keep whatever values
	/// are already stored.
	/// </summary>
	public static void SetUnitTest ( SSvQuestBaseData debugQuestBase, 
									 SSvUnit[] unitList, 
	                                 SSvUnit friendUnit, 
	                                 SSvCaptain cap, 
	                                 SSvEnemyWave[] waves )
	{
		// クエスト情報
		quest_base = debugQuestBase;
		
		// Battle設定
		battle = new daBattle( debugQuestBase.rule, debugQuestBase.grid );
		
		// 編成した自分のユニット情報 
		party =  new SSvUnitParty ()
		{
			id = 0,
			unit = unitList,
			cap = cap,
			sup = new SSvSupport[0]
		};
		
		friend = friendUnit;
		
		// 出現する敵のWAVEリスト
		enemy_wave = waves;

		int start_x = 0;
		
		// 敵出現情報作成
		enesetList = BattleData.EnesetMaker.Create( enemy_wave, start_x, drop_list, quest_id, UnityEngine.Random.seed, null );
	}

	/// <summary>
	/// Gathers folder numbers from persistentDataPath/BattleParam, ignoring any exception such as a
	/// missing folder. It then probes Assets/BattleParam/0 to 999 for a party.txt resource. 9999,
	/// the character test number, is removed and the list is sorted.
	/// </summary>
	public static int[] GetDebugSubPathList()
	{
		System.Collections.Generic.List<int> numList = new System.Collections.Generic.List<int> ();


		//////////////////////////
		//Application.persistentDataPath/BattleParam/内を確認

		string debugPath = Application.persistentDataPath + "/BattleParam/";


		try {

			string[] num = Directory.GetDirectories(debugPath);

			foreach (string p in num) {
				string path = Path.GetFileName(p);
				int n = path.ToInt();
				numList.AddSafely(n);
			}

		}
	 	catch (Exception) {
		}


		//////////////////////////
		//Assets/内を確認

		string checkPath = debugParamPath + "/BattleParam/";

		for (int i = 0; i < 1000; i++) {

			string basePath = checkPath + i.ToString () + "/party.txt";

			TextAsset ta = ResourceLoader.Instantiate (basePath) as TextAsset;

			if (ta != null) {
				numList.AddSafely (i);
			}
		}

		numList.Remove (9999);
		numList.Sort ();
		
		return numList.ToArray ();
	}

	/// <summary>
	/// For example, ("arena", "party") gives Assets/Resources/Tutorial/BattleParam/arena/party.txt.
	/// </summary>
	private static string getTutorialPath ( string baseSubPath, string dataName )
	{

		return tutorialParamPath + "/" + baseSubPath + "/" + dataName + ".txt";
	}

	/// <summary>
	/// Returns null when the resource is missing or empty. Otherwise the JSON text is parsed into
	/// an array of T.
	/// </summary>
	private static T[] setJsonArrayTutorial<T>( string baseSubPath, string dataName )
	{
		string path = getTutorialPath( baseSubPath, dataName );
		
		string str = loadResourceData( path );

		if( str == string.Empty ){ return null; }

		object obj = Json.Deserialize( str );
		
		T[] outData = Json.ToObjectArray<T[]>( obj );
		
		return outData;
	}

	/// <summary>
	/// Returns output unchanged when the resource is missing. Otherwise the parsed JSON is written
	/// into output, and that same instance is returned.
	/// </summary>
	private static T setJsonObjectTutorial<T>( string baseSubPath, string dataName, T output )
	{
		string path = getTutorialPath( baseSubPath, dataName );
		
		string str = loadResourceData( path );

		if( str == string.Empty ){ return output; }

		object obj = Json.Deserialize( str );
		
		Json.ToObject( output, obj );
		
		return output;
	}

	/// <summary>
	/// Returns null when neither the downloaded file nor the resource has any text.
	/// </summary>
	private static T[] setJsonArray<T>( string baseSubPath, string dataName, string debugPath, bool warningOnly = false )
	{
		string str = loadData( baseSubPath, dataName, debugPath, warningOnly );
		if ( str == string.Empty ){ return null; }
		
		object obj = Json.Deserialize( str );
		
		T[] outData = Json.ToObjectArray<T[]>( obj );
		
		return outData;
	}
	
	/// <summary>
	/// Fills the given instance in place from the loaded JSON and returns it.
	/// </summary>
	private static T setJsonObject<T>( string baseSubPath, string dataName, string debugPath, T output  )
	{
		string str = loadData( baseSubPath, dataName, debugPath );
		
		object obj = Json.Deserialize( str );
		
		Json.ToObject( output, obj );
		
		return output;
	}
	
	/// <summary>
	/// A missing asset, or one that is not a TextAsset, gives the empty string.
	/// </summary>
	private static string loadResourceData ( string textPath )
	{
		TextAsset ta = ResourceLoader.Instantiate( textPath ) as TextAsset;
		
		return ta != null ? ta.text : string.Empty;
	}
	
	/// <summary>
	/// A missing file gives the empty string.
	/// </summary>
	private static string loadTemporaryData ( string textPath )
	{
		if ( !File.Exists( textPath ) )
		{
			return string.Empty;
		}

		return File.ReadAllText( textPath );
	}
	
	/// <summary>
	/// Checks the downloaded copy first and falls back to the bundled resource. For baseSubPath
	/// "5", basename "party" and debugPath "BattleParam", it tries
	/// persistentDataPath/BattleParam/5/party.txt and then Assets/BattleParam/5/party.txt. An
	/// existing but empty file counts as missing.
	/// </summary>
	private static string loadData( string baseSubPath, string basename, string debugPath = "BattleParam", bool warningOnly = false )
	{
		// ダウンロードしたファイル検索
		// なければ開発ファイルを探す
		string fileName = basename + ".txt";
		
		string text;
		
		string error_basepath = string.Empty;


		string tmpPath
		= string.Format("{0}/{1}/{2}/{3}", Application.persistentDataPath,
		                       debugPath,
		                       baseSubPath,
		                       fileName );

		text = loadTemporaryData( tmpPath );
		error_basepath = "persistentDataPath";
		
		if( text == string.Empty ) {
			
			string basePath
			= string.Format("{0}/{1}/{2}/{3}", debugParamPath,
			                       debugPath,
			                       baseSubPath,
			                       fileName );


			text = loadResourceData( basePath );
			error_basepath = "Resources";
		}
		
		return text;
	}

	/// <summary>
	/// バトルデータから、レイドボスのhp情報を取得して返す
	/// </summary>
	/// <returns>The raid boss HP.</returns>
	/// <param name="waves">Waves.</param>
	private static int getRaidBossHP( SSvEnemyWave[] waves )
	{
		foreach (var wave in waves) {
			foreach (var enemy in wave.enemy) {
				if (enemy.enemy_type == (int)EnemyType.RaidBoss) {
					return enemy.raid_hp;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// イベント用軍令 イベントIDセット処理
	/// </summary>
	/// <param name="event_id">Event identifier.</param>
	public static void SetEventID(int event_id){
	}
}


/// <summary>
/// Holds the resolved rule for the current battle. QuestPlay creates one per setup.
/// </summary>
public class daBattle
{
	public int bgm;

	public daBattleRule rule;


	/// <summary>
	/// The rule object is always created, so rule is never null after construction.
	/// </summary>
	public daBattle( int rule, int battleGrid )
	{
		this.rule = new daBattleRule( rule, battleGrid );
	}

	public daBattle() : this( 0, 0 )
	{
	}
}

/**
 * 戦闘補助データ
 */
public class daBattleRule
{
	public enum GridScreen
	{
		Screen1,
		Screen2,
		Screen3
	};
	/// <summary>
	/// Display screen layout, taken from the grid code.
	/// </summary>
	public GridScreen screen { get; private set; }
	
	public int BattleGrid {get; private set;}
	/// <summary>
	/// Both flags stay false except for PVP_SIMPLE (forced full auto) and PVP_FAST (no core).
	/// </summary>
	public bool IsForceFullAuto { get; private set;}
	public bool IsNoneCore { get; private set;}
	

	public enum GridLine
	{
		Line3,
		Line4,
		EXTENSION1
	};
	public GridLine line;
	

	public enum HeavenRule
	{
		BattleShip,				//軍令現在ルール
		Original,				//オリジナル
		BothSides,				//ボスvsボス
		Raid,					//レイドボス
		BattleShipUnitDeath,	//オーバーキルダメージ
		BattleShipNoDamage,		//掠り
		PvPDefault,				//対人戦
	};
	public HeavenRule rule;

	/// <summary>
	/// Field initializers run before the constructor body, so both maps are ready when setRule uses
	/// them.
	/// </summary>
	private Dictionary<int,GridLine> battleGridToLine = new Dictionary<int, GridLine>() {
		{(int)(QuestGridType.BasisAGrid), GridLine.Line4},
		{(int)(QuestGridType.BasisBGrid), GridLine.Line3},
		{(int)(QuestGridType.BasisCGrid), GridLine.Line4},
		{(int)(QuestGridType.BasisDGrid), GridLine.Line4},
		{(int)(QuestGridType.BasisEGrid), GridLine.Line4},
		{(int)(QuestGridType.BasisFGrid), GridLine.Line3},
		{(int)(QuestGridType.BasisGGrid), GridLine.Line3},
		{(int)(QuestGridType.BasisHGrid), GridLine.Line4},
		{(int)(QuestGridType.BasisIGrid), GridLine.Line3},
		{(int)(QuestGridType.OtherType), GridLine.Line4}
	};

	private Dictionary<int, GridScreen> battleGridToScreen = new Dictionary<int, GridScreen>() {
		{(int)(QuestGridType.BasisAGrid), GridScreen.Screen1},
		{(int)(QuestGridType.BasisBGrid), GridScreen.Screen1},
		{(int)(QuestGridType.BasisCGrid), GridScreen.Screen3},
		{(int)(QuestGridType.BasisDGrid), GridScreen.Screen2},
		{(int)(QuestGridType.BasisEGrid), GridScreen.Screen3},
		{(int)(QuestGridType.BasisFGrid), GridScreen.Screen2},
		{(int)(QuestGridType.BasisGGrid), GridScreen.Screen3},
		{(int)(QuestGridType.BasisHGrid), GridScreen.Screen1},
		{(int)(QuestGridType.BasisIGrid), GridScreen.Screen1},
		{(int)(QuestGridType.OtherType), GridScreen.Screen1}
	};

	//--------------

	public daBattleRule( int gameDefRule, int gameDefGrid)
	{
		// These defaults remain when the rule code is unknown or the grid is in neither map.
		this.rule = HeavenRule.BattleShip;
		this.line = GridLine.Line4;
		this.screen = GridScreen.Screen1;
		
		setRule( gameDefRule, gameDefGrid );
	}
	
	/** データ比較監視用 */
	public bool isPVP
	{
		get {
			// True for all three PvP rule codes, because each one maps to PvPDefault.
			return rule == daBattleRule.HeavenRule.PvPDefault;
		}
	}

	




	/**
	 * 価値変換処理
	 * @param gameDefRule	戦闘時ルール区別 BATTLERULE_PLOT=0;BATTLERULE_ORIGINAL1;BATTLERULE_ORIGINAL2
	 * @param gameDefGrid	戦闘グリッド区別 GRIDTYPE_A=0;GRIDTYPE_B;GRIDTYPE_C;GRIDTYPE_D;GRIDTYPE_E;GRIDTYPE_F;GRIDTYPE_G;GRIDTYPE_H;GRIDTYPE_I
	 */
	private void setRule( int gameDefRule, int gameDefGrid)
	{
		BattleGrid = gameDefGrid;
		// BattleGrid is stored before the range check and is used for the map lookups below.
		BattleData.BattleDataCheck.ParamRangeCheck( gameDefGrid, (int)QuestGridType.BasisAGrid, (int)QuestGridType.OtherType, "[daBattleRule]" );
		
		switch( gameDefRule )
		{
		case BATTLE_RULE.PLOT:				//BATTLERULE_PLOT 軍令
			// １P演出/レーダー制御/コマンド/ダメージ処理/ターン管理
			rule = HeavenRule.BattleShip;
			break;
		case BATTLE_RULE.ORIGINAL1:			// PBR・仮称
			rule = HeavenRule.Original;
			break;
		case BATTLE_RULE.ORIGINAL2:			// 巡業処理
			rule 	= HeavenRule.BothSides;
			break;
		case BATTLE_RULE.ORIGINAL3:			// ボス戦	レイドボス
			rule = HeavenRule.Raid;
			break;
		case BATTLE_RULE.BATTLESHIP_UD:		// 戦闘特化　オーバーキルダメージ
			rule = HeavenRule.BattleShipUnitDeath;
			break;
		case BATTLE_RULE.BATTLESHIP_ND:		// 戦闘特化　掠り
			rule = HeavenRule.BattleShipNoDamage;
			break;
		case BATTLE_RULE.PVP_DEFAULT:		// 対人
			rule = HeavenRule.PvPDefault;
			break;
		case BATTLE_RULE.PVP_FAST:			// 対人 コア演出しない
			rule = HeavenRule.PvPDefault;
			IsNoneCore = true;
			break;
		case BATTLE_RULE.PVP_SIMPLE:		// 軽量化 オート固定
			rule = HeavenRule.PvPDefault;
			IsForceFullAuto = true;
			break;
		// Unknown rule codes keep the default BattleShip rule.
		default:
			break;
		}
		
		// Grids found in neither map keep Line4 and Screen1.
		if ( battleGridToLine.ContainsKey( BattleGrid ) )
		{
			line = battleGridToLine[ BattleGrid ];
		};
		
		if ( battleGridToScreen.ContainsKey( BattleGrid ) )
		{
			screen = battleGridToScreen[ BattleGrid ];
		};
	}


	public bool IsPlayerShipRule()
	{
		// No player ship in no-ship tutorials, Original, BothSides or any PvP rule.
		if ( TutorialManager.IsNoShipBattle || rule == daBattleRule.HeavenRule.Original || 
		     rule == daBattleRule.HeavenRule.BothSides || isPVP )
		{
			return false;
		}

		return true;
	}

	public bool IsPlayerAreaOnlyMove()
	{
		// Reads the screen of BattleDataManager.battle, not this instance, so it depends on that
		// battle having been set up. Only Screen1 grids return true.
		if ( BattleDataManager.battle.rule.screen != daBattleRule.GridScreen.Screen1 )
		{
			return false;
		}

		return true;
		
	}
	
	public bool IsSpRule()
	{
		// Only the two battleship variants, overkill damage and graze, count as special rules.
		if( rule == HeavenRule.BattleShipNoDamage || rule == HeavenRule.BattleShipUnitDeath )
		{
			return true;
		}
		
		return false;
	}
}

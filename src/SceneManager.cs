/*
 * Runs the game's screen changes as a chain of steps kept in the shared Procedure m_Proc, which
 * Update advances every frame. A call to the public ChangeScene, ReturnToScene or BackScene
 * records the next Scene, starts a fade-out and the server and asset-bundle requests, and picks
 * the first step. The chain then waits for the fade, removes the old scene object, unloads bundles
 * and unused resources, loads the new scene, and sends messages to the new scene object. A scene
 * is either a prefab instantiated from Resources or a Unity level loaded asynchronously, and
 * additive ones are parented under a container object. All state is static, so a new request
 * replaces whatever step the chain is on, and a list used as a stack (newest at index 0) records
 * scenes that BackScene can return to.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// シーン管理
/// </summary>
public class SceneManager : SingletonBase<SceneManager>
{
	/// <summary>
	/// Default duration passed to Fade.Start for the fade to black, and through m_FadeTime for the
	/// fade back to clear.
	/// </summary>
	public const float CHANGE_SCENE_FADE_DEFAULT_TIME = 0.30f;

	/// <summary>
	/// Screens accepted by the enum overloads such as ReturnToScene, LoadAdditive, RemoveScene and
	/// IsExistScene. Each value is turned into a resource or level name through sceneDir, and a
	/// value with no entry there makes those methods do nothing or return null or false.
	/// </summary>
	public enum SceneList
	{
		None,
		GetUrl,					// 自動更新チェック
		DownLoad,				// 自動更新ダウンロード
		Waiting,				// 待機
		BaseData,				// ベースデータ
		Logo,					// ロゴ
		FirstDownload,			// 連続起動時ダウンロード待ち
		Title,					// タイトル
		WebView,				// お知らせ
		LoginBonus,				// ログインボーナス
		BattleDownload,			// バトル開始ダウンロード
		Battle,					// バトル
		MyPage,                 // マイページ
		PresentBox,             // プレゼント
		MissionSelection,       // ミッション詳細
		TeamConfirmation,       // チーム編成
		PilotMainMenu,          // パイロットメニュー
		UnitMenu,               // ユニットメニュー
		UnitReinforcement,      // ユニット強化
		Synthesization,         // 強化合成
		EvolveMenu,             // 進化メニュー
		Trader,                 // メダルトレード
		Belongings,             // 所持品
		Sell,                   // 売却画面
		FriendList,             // フレンド
		GashaMenu,              // ガシャ
		Goods,                  // アイテム一覧
		ChipTrader,             // チップ交換
		PilotChipTrader,        // パイロットチップ交換
		MedalTrader,            // メダル交換
		OptionList,             // オプション
		SerialCode,             // シリアルコード
		CreateInheritID,        // 継承ID作成
		NameChange,             // 名前変更
		Notifications,          // お知らせ一覧
		CardCollections,        // カード図鑑
		SystemOptions,          // 詳細設定
		PackageDownload,        // パッケージDL
        ScenarioSelection,      // シナリオ選択
        BattleToMenu,           // バトル中のオプション⇒メニューに戻る
        MissionClear,           // クリア的な
        StatusMission,          // ステータスミッション
        UnitCardList,           // ユニットカード一覧
        EquipPartsList,         // 特技換装
        ChooseMaterialList,     // 素材ユニット選択
        ChooseItemList,         // アイテム
        PurchaseCP,             // 購入
        SpecialStore,           // 特設ショップ
        EventDetail,            // イベント詳細
        UnitTrader,             // ユニットトレード
        UserPartyWindow,        // パーティ編成
        PvpFormation,           // PVP編成画面
        Multi,                  // マルチメイン
        MultiLobby,             // マルチロビー
        MultiFormaion,          // マルチ編成
        DominationQuest,        // ドミネーションクエストメイン
        VPartsReinforce,        // Vパーツ強化(共通にした為)
        GuildIntro,             // ギルド:初見・加入していない(未ログイン含む)際のGuild紹介画面
        GuildMenu,              // ギルド:加入済み:設立. 探す含むメニュー
        GuildCreate,            // ギルド:設立
        GuildCreateConfirmation,// ギルド:設立確認.
        GuildSearch,            // ギルド:探す
        GuildProfileEdit,       // ギルド:ギルド情報編集
        GuildMascot,            // ギルド:マスコット
        GuildPvPMainMenu,       // ギルド対戦メニュー
        GuildPvPFormation,      // ギルド対戦編成
        TutorialDebug,          // チュートリアル
		TutorialPrologue,       // チュートリアル プロローグ
		TutorialSkip,           // チュートリアル スキップ処理
		TutorialIntermission,   // チュートリアル 中間処理
		TutorialQuestSelect,    // チュートリアル クエスト選択
		TutorialGasha,          // チュートリアルガシャ
        TutorialMyPage,         // チュートリアル マイページ
        TutorialMission,        // チュートリアル クエストミッション
		TutorialFriendReq,		// チュートリアル 初回フレンド申請
		TutorialNameInput,		// チュートリアル チーム名入力
        TutorialOperator,       // チュートリアル オペレーター
        TutorialOpen,           // チュートリアル オープン
        PvPMainMenu,            // PvP戦メインメニュー
        UnitQuest,              // キャラクタークエスト
        UnitQuestPlayer,        // キャラクタークエスト プレイヤー(自分)
		Drama,					// ドラマ再生
		DramaEnd,				// ドラマ終了
		EventRaidAppear,		// イベント仮 ボス出現
		EventRaidGetReward,		// イベント仮 撃破報酬
		EventRaidRqeustHelp,	// イベント仮 支援要請
		ChatViewControllMain,	// チャット画面
        AdditiveUnitSell,       // ユニット売却
        PurchasePremiumPack,    // プレミアムパック購入
        LimitItemList,          // 期間限定アイテム一覧
        GetRewards,             // 報酬一括画面
        DefeatMenu,             // デフィート ゲートメニュー
        DefeatTeamFormation,    // デフィート 部隊編成
        DefeatUnitSelect,       // デフィート メンバー選択
        DefeatBattle,           // デフィート 戦闘
        DefeatResult,           // デフィート 評価結果
        DebugParamCrypt,        // 暗号化ツール
        DLSizeMain,             // DLサイズ表示用デバッグ
        TestBattleSelecet,      // デバッグ：一覧から選択したキャラクタでテストバトル
        CardObtainDebug,        // デバッグ：未所持カード入手
        CardEnhancedDebug,      // デバッグ：所持カード限界強化 
		TitleDebugBattle,		// デバッグ：バトル直起動
		Notice,					// デバッグ：お知らせ直起動
		DramaDebug,				// デバッグ：ドラマ直起動
		CutinDebug,				// デバッグ：カットイン直起動
		BgmDebug,				// デバッグ：BGM直起動
		AssetDownloadTest,		// DL共通部分ダウンロード対戦相手取得
		EffectDebug,			// デバッグ：エフェクト直起動
		SEDebug,				// デバッグ：SE直起動
	}
	/// <summary>
	/// シーンディレクトリテーブル
	/// </summary>
	public static Dictionary<SceneList, string> sceneDir = new Dictionary<SceneList, string>() {
		{ SceneList.None, string.Empty },
		{ SceneList.GetUrl, "get_url" },
		{ SceneList.DownLoad, "download" },
		{ SceneList.Waiting, "waiting" },
		{ SceneList.BaseData, "basedata" },
		{ SceneList.Logo, "logo" },
		{ SceneList.FirstDownload, "first_download_wait" },
		{ SceneList.Title, "title" },
		{ SceneList.WebView, "login_news" },
		{ SceneList.LoginBonus, "login_bonus" },
		{ SceneList.Battle, "work_battle" },
		{ SceneList.BattleDownload, "battle_download" },
		{ SceneList.MyPage, "my_page" },
		{ SceneList.PresentBox, "present_box" },
		{ SceneList.MissionSelection, "mission_selection" },
		{ SceneList.TeamConfirmation, "team_confirmation" },
		{ SceneList.PilotMainMenu, "pilot_main_menu" },
        { SceneList.UnitMenu, "unit_menu" },
        { SceneList.UnitReinforcement, "unit_reinforcement" },
        { SceneList.Synthesization, "manage_synthesization" },
        { SceneList.EvolveMenu, "evolve_menu" },
        { SceneList.Trader, "trader" },
        { SceneList.Belongings, "belongings" },
        { SceneList.Sell, "sell_items" },
        { SceneList.FriendList, "friend_list" },
        { SceneList.GashaMenu, "gasha_menu" },
        { SceneList.Goods, "goods_list" },
        { SceneList.ChipTrader, "chip_trader" },
        { SceneList.PilotChipTrader, "pilot_chip_trader" },
        { SceneList.MedalTrader, "medal_trader" },
        { SceneList.OptionList, "option_list" },
        { SceneList.SerialCode, "serial_code" },
        { SceneList.CreateInheritID, "create_inherit_id" },
        { SceneList.NameChange, "name_change" },
        { SceneList.Notifications, "notifications" },
        { SceneList.CardCollections, "card_collections" },
        { SceneList.SystemOptions, "system_options" },
        { SceneList.PackageDownload, "package_download" },
        { SceneList.ScenarioSelection, "scenario_selection" },
        { SceneList.BattleToMenu, "return_menu" },
        { SceneList.MissionClear, "mission_clear_win" },
        { SceneList.StatusMission, "status_mission" },
        { SceneList.UnitCardList, "unit_card_list" },
        { SceneList.EquipPartsList, "belongings_equip_parts_list" },
        { SceneList.ChooseMaterialList, "belongings_choose_material" },
        { SceneList.ChooseItemList, "belongings_choose_item" },
        { SceneList.PurchaseCP, "purchase_cp" },
        { SceneList.SpecialStore, "special_store" },
        { SceneList.EventDetail, "event_detail" },
        { SceneList.UnitTrader, "unit_trader" },
        { SceneList.UserPartyWindow, "user_party_window" },
        { SceneList.PvpFormation, "pvp_formation" },
        { SceneList.DominationQuest, "domination_challenge" },
        { SceneList.VPartsReinforce, "vparts_reinforce" },
        { SceneList.GuildIntro, "guild_intro" },
        { SceneList.GuildMenu, "guild_menu" },
        { SceneList.GuildCreate, "guild_create" },
        { SceneList.GuildCreateConfirmation, "guild_create_confirmation" },
        { SceneList.GuildSearch, "guild_search" },
        { SceneList.GuildProfileEdit, "guild_profile_edit" },
        { SceneList.GuildMascot, "guild_mascot" },
        { SceneList.GuildPvPMainMenu, "guild_pvp_menu" },
        { SceneList.GuildPvPFormation, "guild_pvp_formation" },
        { SceneList.TutorialDebug, "tutorial_debug" },
        { SceneList.TutorialPrologue, "tutorial_prologue" },
        { SceneList.TutorialSkip, "tutorial_skip" },
        { SceneList.TutorialIntermission, "tutorial_intermission" },
        { SceneList.TutorialQuestSelect, "tutorial_quest_select" },
        { SceneList.TutorialGasha, "tutorial_gasha" },
        { SceneList.TutorialMyPage, "tutorial_mypage" },
        { SceneList.TutorialMission, "tutorial_mission" },
        { SceneList.TutorialFriendReq, "tutorial_friend_req" },
        { SceneList.TutorialNameInput, "tutorial_name_input" },
        { SceneList.TutorialOperator, "tutorial_operator" },
        { SceneList.TutorialOpen, "tutorial_open" },
        { SceneList.PvPMainMenu, "pvp_menu" },
        { SceneList.UnitQuest, "unit_quest" },
        { SceneList.UnitQuestPlayer, "unit_quest_player" },
		{ SceneList.Drama, "drama_scene" },
		{ SceneList.DramaEnd, "drama_scene_end" },
		{ SceneList.EventRaidAppear, "event_raid_appear" },
		{ SceneList.EventRaidGetReward, "event_raid_get_defeat_reward" },
		{ SceneList.EventRaidRqeustHelp, "event_raid_request_help" },
		{ SceneList.ChatViewControllMain, "chat_view_controll" },
        { SceneList.AdditiveUnitSell, "unit_sell_additive" },
        { SceneList.PurchasePremiumPack, "purchase_premium_pack" },
        { SceneList.LimitItemList, "limit_item_list" },
        { SceneList.GetRewards, "get_rewards" },
        { SceneList.DefeatMenu, "defeat_menu" },
        { SceneList.DefeatTeamFormation, "defeat_team_formation" },
        { SceneList.DefeatUnitSelect, "defeat_unit_select" },
        { SceneList.DefeatBattle, "defeat_battle" },
        { SceneList.DefeatResult, "defeat_result" },
        { SceneList.Multi,          "multi"},
        { SceneList.MultiLobby,     "multi_lobby"},
        { SceneList.MultiFormaion,  "multi_formation"},
        { SceneList.DebugParamCrypt, "debug_param_crypt"},
        { SceneList.DLSizeMain, "debug_dlsize"},
        { SceneList.TestBattleSelecet, "debug_chara_select"},
        { SceneList.CardObtainDebug, "card_obtain_debug"},
        { SceneList.CardEnhancedDebug, "card_enhanced_debug"},
		{ SceneList.TitleDebugBattle, "title_debug_battle"},
		{ SceneList.Notice, "notice_debug" },
		{ SceneList.DramaDebug, "drama_debug" },
		{ SceneList.AssetDownloadTest, "asset_download_test" },
		{ SceneList.CutinDebug, "cutin_debug" },
		{ SceneList.BgmDebug, "bgm_debug" },
		{ SceneList.EffectDebug, "effect_debug" },
		{ SceneList.SEDebug, "se_debug" },
    };

	/// <summary>
	/// Chooses the loader in ChangeSceneType. Object and AdditiveObject instantiate a prefab from
	/// PATH, and ChangeScene checks that the prefab exists first. Level and AdditiveLevel start an
	/// asynchronous level load that Update finishes. Only AdditiveObject skips Remove, so the main
	/// scene object survives it.
	/// </summary>
	public enum Type
	{
		Object = 0,			/* プレハブ */
		AdditiveObject,		/* プレハブ：加算 */
		Level,				/* レベル */
		AdditiveLevel,		/* レベル：加算 */
	}
	/// <summary>
	/// シーン情報
	/// </summary>
	[Serializable]
	public class Scene
	{
		/// <summary>
		/// Resource or level name, also used as the key for ConnectManager, AssetBundleManager and
		/// BgmManager and for name comparisons with loaded objects.
		/// </summary>
		public string name;
		public SceneManager.Type	type;
		/// <summary>
		/// When true, this scene is pushed on the back stack by WaitChangeScene once another scene
		/// has loaded in its place, unless the new scene is equal to it.
		/// </summary>
		public bool stack;
		/// <summary>
		/// Optional parameters, null when none are given. CheckScene compares them, so the same
		/// name with different args counts as a different scene.
		/// </summary>
		public Dictionary<string, object> args;

		/// <summary>
		/// Builds the dictionary only when at least one pair is passed. A repeated key makes
		/// Dictionary.Add throw, so callers must not pass the same key twice.
		/// </summary>
		public Scene(string scene, SceneManager.Type type, bool stack, params KeyValuePair<string, object>[] args)
		{
			this.name = scene;
			this.type = type;
			this.stack = stack;
			if (args != null && args.Length > 0) {
				this.args = new Dictionary<string, object>();
				foreach (KeyValuePair<string, object> arg in args) {
					this.args.Add(arg.Key, arg.Value);
				}
			}
		}
	}

	//! シーンログ用アクションコードテーブル
	public static Dictionary<SceneList, int> sceneLogActionDef = new Dictionary<SceneList, int>()
	{
		{ SceneList.Title,							 1},
		{ SceneList.MyPage,							 4},
		{ SceneList.PresentBox,						28},
		{ SceneList.MissionSelection,				 5},
		{ SceneList.TeamConfirmation,				 7},
		{ SceneList.PilotMainMenu,					22},
		{ SceneList.UnitMenu,						 6},
		{ SceneList.UnitReinforcement,				 9},
		{ SceneList.Synthesization,					 8},
		{ SceneList.EvolveMenu,						10},
		{ SceneList.Belongings,						14},
		{ SceneList.Sell,							15},
		{ SceneList.FriendList,						27},
		{ SceneList.GashaMenu,						25},
		{ SceneList.ChipTrader,						16},
		{ SceneList.PilotChipTrader,				23},
		{ SceneList.MedalTrader,					21},
		{ SceneList.OptionList,						40},
		{ SceneList.CardCollections,				17},
		{ SceneList.ScenarioSelection,				39},
		{ SceneList.UnitTrader,						13},
		{ SceneList.GuildIntro,						45},
		{ SceneList.GuildMenu,						46},
		{ SceneList.GuildSearch,					49},
	};

	/// <summary>
	/// Scene that Start loads when no object tagged "scene" exists when the manager starts.
	/// </summary>
	[SerializeField] private SceneManager.Scene m_BootScene;
	/// <summary>
	/// Parent for additive prefabs and additive level roots. RemoveAllAdditiveScene destroys its
	/// children, and the name lookups search under it.
	/// </summary>
	[SerializeField] private GameObject	m_AdditiveSceneObject;

	/// <summary>
	/// Root of the main scene. Load, Start and Update set it and Remove destroys it. The
	/// SendMessage notifications in WaitFadeout and Wait go to this object.
	/// </summary>
	private static GameObject	m_SceneObject;
	/// <summary>
	/// Pending level load. Update clears it when the load is done, and WaitChangeScene holds until
	/// it is null.
	/// </summary>
	private static AsyncOperation m_AsyncOperationScene;
	/// <summary>
	/// Pending Resources.UnloadUnusedAssets call, polled by WaitUnloadResource.
	/// </summary>
	private static AsyncOperation m_AsyncOperationResource;
	/// <summary>
	/// Set by the level loaders. It tells Update whether to parent the finished level's root under
	/// the additive container or to make it the main scene.
	/// </summary>
	private static bool m_Additive;
	/// <summary>
	/// Target of the change in progress. WaitChangeScene sets it back to null once that change has
	/// loaded.
	/// </summary>
	private static SceneManager.Scene m_NextScene;
	/// <summary>
	/// Set in the private ChangeScene as soon as loading starts, before the new scene has finished
	/// loading.
	/// </summary>
	private static SceneManager.Scene m_CurrentScene;
	/// <summary>
	/// Scene whose load completed last. RemoveAsset unloads its bundles, WaitChangeScene may push
	/// it on the stack, and ChangeScene copies it into m_PrevScene.
	/// </summary>
	private static SceneManager.Scene m_LastScene;
	private static SceneManager.Scene m_PrevScene;
	/// <summary>
	/// Duration of the fade back to clear after a load.
	/// </summary>
	private static float m_FadeTime = CHANGE_SCENE_FADE_DEFAULT_TIME;
	private static bool m_Fadein;
	/// <summary>
	/// Whether the chain runs UnloadResource. A low-memory warning forces it on in ChangeScene.
	/// </summary>
	private static bool m_Release;
	/// <summary>
	/// When set, the chain destroys every additive scene, terminates and reinitialises UIManager,
	/// skips the Waiting screen and clears the back stack. WaitChangeScene resets it at the end.
	/// </summary>
	private static bool m_Initialize;
	/// <summary>
	/// Each Notify flag marks a message still owed to the new scene object. Wait sends each message
	/// once and ends the chain when all three flags are false.
	/// </summary>
	private static bool m_NotifyFadein;
	private static bool m_NotifyConnect;
	private static bool m_NotifyAssetBundle;
	/// <summary>
	/// True while WaitChangeScene's connection indicator is showing, so Wait hides it only once.
	/// </summary>
	private static bool m_ConnectWaitIndicator;
	/// <summary>
	/// While set, ChangeScene forces stack to false, so screens entered in this state are never
	/// pushed on the back stack.
	/// </summary>
	private static bool m_Tutorial;
	/// <summary>
	/// Holds the current step of the chain. Update calls Execute every frame, and each step assigns
	/// its successor.
	/// </summary>
	private static Procedure m_Proc = new Procedure();
	/// <summary>
	/// Back stack with the newest entry at index 0. StackScene inserts there and drops the oldest
	/// entries from the end.
	/// </summary>
	private static List<SceneManager.Scene> m_SceneStack = new List<SceneManager.Scene>();

	/// <summary>
	/// UI group names that UIManager.ClearGroup clears when the current scene is removed. The list
	/// is then emptied, so a registration lasts for one scene only.
	/// </summary>
	private static List<string> listUiGroup = new List<string>();

	/// <summary>
	/// Resources folder prefix: "my_page" loads "Prefabs/Scenes/my_page".
	/// </summary>
	private const string PATH = "Prefabs/Scenes/";
	/// <summary>
	/// Maximum stack length. At 1024 entries, a push first removes the oldest entry, so the count
	/// stays at 1024.
	/// </summary>
	private const int SCENE_STACK_NUM = 1024;

	/// <summary>
	/// Multicast callbacks. The start callback fires in the public ChangeScene before the next
	/// scene is recorded. The removed callback fires in RemovedScene after the old scene is gone.
	/// The loaded callback fires in WaitChangeScene after the new scene has loaded.
	/// </summary>
	private static Action m_changeSceneStartDelegate;
	private static Action m_RemovedSceneDelegate;
	private static Action m_LoadedSceneDelegate;

	/// <summary>
	/// シーン追加オブジェクト
	/// </summary>
	private static GameObject AdditiveSceneObject {
		// Returns null when no singleton instance exists. LoadAdditive then leaves the new object
		// unparented.
		get {
			if (SingletonBase<SceneManager>.Instance != null) {
				return SingletonBase<SceneManager>.Instance.m_AdditiveSceneObject;
			}
			return null;
		}
	}

	/// <summary>
	/// すべての処理が完了しているか
	/// </summary>
	public static bool IsDone {
		get {
			// True only when fade, server connection and asset-bundle loading are all idle.
			return Fade.IsDone && ConnectManager.IsDone && AssetBundleManager.IsDone;
		}
	}

	/// <summary>
	/// 変更先のシーン
	/// </summary>
	public static SceneManager.Scene NextScene {
		get {
			return m_NextScene;
		}
	}

	/// <summary>
	/// 前の画面
	/// </summary>
	public static SceneManager.Scene PrevScene {
		// Set to the previous m_LastScene each time a new scene starts loading.
		get {
			return m_PrevScene;
		}
	}

	/// <summary>
	/// 現在のシーン
	/// </summary>
	public static SceneManager.Scene CurrentScene {
		// Already points at the new scene while that scene is still loading.
		get {
			return m_CurrentScene;
		}
	}

	/// <summary>
	/// シーンスタックがあるか
	/// </summary>
	public static bool IsBackScene {
		get {
			return m_SceneStack.Count > 0;
		}
	}

	/// <summary>
	/// チュートリアル中か.
	/// </summary>
	public static bool IsTutorial{
		get{ return m_Tutorial;}
		set{ 
			m_Tutorial = value;
		}
	}

	/// <summary>
	/// 一つ前へ
	/// </summary>
	private static SceneManager.Scene PopScene {
		// A getter with a side effect: each read removes and returns the newest entry, and it
		// returns null on an empty stack.
		get {
			if (m_SceneStack.Count <= 0) {
				return null;
			}
			SceneManager.Scene ret = m_SceneStack[0];
			m_SceneStack.RemoveAt(0);
			return ret;
		}
	}

	/// <summary>
	/// シーンスタックを参照
	/// </summary>
	public static SceneManager.Scene PeekScene {
		// Same entry as PopScene, but reading it leaves the stack unchanged.
		get {
			if (m_SceneStack.Count <= 0) {
				return null;
			}

			return m_SceneStack[0];
		}
	}

	/// <summary>
	/// シーンスタックがあるか
	/// </summary>
	public static bool IsStack {
		get {
			return m_SceneStack.Count > 0 ? true : false;
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// If a root tagged "scene" is already present, it is adopted as a Level scene that is not
		// stacked. Otherwise m_BootScene is loaded.
		GameObject obj = GameObject.FindGameObjectWithTag("scene");
		if (obj == null) {
			// This load bypasses the chain, so the boot scene gets no fade, connect request or
			// bundle load.
			SceneManager.ChangeSceneType(m_BootScene.name, m_BootScene.type);
			m_LastScene = m_BootScene;
			m_CurrentScene = m_LastScene;
		}
		else {
			m_SceneObject = obj;
			m_SceneObject.transform.parent = transform;
			m_LastScene = new SceneManager.Scene(obj.name, SceneManager.Type.Level, false);
			m_CurrentScene = m_LastScene;
		}
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update()
	{
		// Finishes level loads by finding the tagged root and reparenting it, which lets Remove
		// and the name lookups find it later.
		if (m_AsyncOperationScene != null && m_AsyncOperationScene.isDone) {
			if (m_Additive) {
				GameObject obj = GameObject.FindGameObjectWithTag("scene");
				if (obj != null) {
					// In the additive case only one tagged object is moved. If none is found,
					// m_Additive stays set even though the operation is cleared below.
					obj.transform.parent = m_AdditiveSceneObject.transform;
					m_Additive = false;
				}
			}
			else {
				GameObject[] objs = GameObject.FindGameObjectsWithTag("scene");
				// In the non-additive case, every tagged object without a parent becomes
				// m_SceneObject, and the last one found wins. Objects already parented, such as
				// earlier scenes and additives, are skipped.
				foreach (GameObject obj in objs) {
					if (obj.transform.parent != null) {
						continue;
					}
					m_SceneObject = obj;
					m_SceneObject.transform.parent = transform;
				}
			}

			// Clearing this lets WaitChangeScene move on.
			m_AsyncOperationScene = null;
		}

		// Runs after the reparenting, so a step that runs this frame sees the finished scene
		// object.
		m_Proc.Execute();
	}

	/// <summary>
	/// Loads the scene.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static GameObject Load(string scene)
	{
		// Destroys the previous main scene first, so only one main object exists.
		Remove();

		m_SceneObject = UnityEngine.Object.Instantiate(Resources.Load(PATH + scene)) as GameObject;
		// Renames the instance to the plain scene name, because Instantiate appends "(Clone)" and
		// the name comparisons elsewhere need the exact name.
		m_SceneObject.name = scene;
		m_SceneObject.transform.parent = SceneManager.Instance.transform;

		return m_SceneObject;
	}

	/// <summary>
	/// Loads the scene. 追加
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static GameObject LoadAdditive(string scene)
	{
		// Does not touch m_SceneObject, so several additive objects can exist next to the main
		// scene.
		GameObject obj = UnityEngine.Object.Instantiate(Resources.Load(PATH + scene)) as GameObject;
		obj.name = scene;
		if (AdditiveSceneObject != null) {
			obj.transform.parent = AdditiveSceneObject.transform;
		}

		return obj;
	}

	/// <summary>
	/// Loads the scene.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static GameObject LoadAdditive(SceneManager.SceneList scene)
	{
		// Unmapped values return null without loading anything.
		string dir = string.Empty;
		if (sceneDir.TryGetValue(scene, out dir))
		{
			return LoadAdditive(dir);
		}
		return null;
	}

	/// <summary>
	/// Loads the scene digging.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static GameObject LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList scene)
	{
		// Records the added scene on the main scene's SceneChild component, adding that component
		// on first use. Nothing is recorded if either object is missing.
		GameObject add_obj = SceneManager.LoadAdditive(scene);
		if (add_obj && m_SceneObject)
		{
			SceneChild sceneChild = m_SceneObject.GetComponent<SceneChild>();
			if (!sceneChild)
			{
				sceneChild = m_SceneObject.AddComponent<SceneChild>();
			}
			sceneChild.AddChildScene(scene);
		}
		return add_obj;
	}

	/// <summary>
	/// Only calls RemoveChildScene on the main scene's SceneChild. It does nothing when there is no
	/// main scene or no such component.
	/// </summary>
	public static void DetachScene(SceneManager.SceneList scene)
	{
		if (m_SceneObject)
		{
			SceneChild sceneChild = m_SceneObject.GetComponent<SceneChild>();
			if (sceneChild)
			{
				sceneChild.RemoveChildScene(scene);
			}
		}
	}
	/// <summary>
	/// シーンレベル読み込み
	/// </summary>
	/// <param name="level">Level.</param>
	public static void LoadLevel(string level)
	{
		// Level loads also destroy the main object. Update picks up the new root once the async
		// load is done.
		Remove();

		m_Additive = false;
		m_AsyncOperationScene = Application.LoadLevelAsync(level);
	}

	/// <summary>
	/// シーンレベル読み込み
	/// </summary>
	/// <param name="level">Level.</param>
	public static void LoadLevelAdditive(string level)
	{
		Remove();

		// Tells Update to parent the new level root under the additive container.
		m_Additive = true;
		m_AsyncOperationScene = Application.LoadLevelAdditiveAsync(level);
	}

	/// <summary>
	/// シーンレベル読み込み
	/// </summary>
	/// <param name="level">Level.</param>
	public static void LoadLevel(int level)
	{
		Remove();

		m_Additive = false;
		m_AsyncOperationScene = Application.LoadLevelAsync(level);
	}

	/// <summary>
	/// シーンレベル読み込み
	/// </summary>
	/// <param name="level">Level.</param>
	public static void LoadLevelAdditive(int level)
	{
		Remove();

		m_Additive = true;
		m_AsyncOperationScene = Application.LoadLevelAdditiveAsync(level);
	}

	/// <summary>
	/// 読み込んだシーンを破棄
	/// </summary>
	public static void Remove()
	{
		// Unity defers Destroy to the end of the frame, but the field is cleared at once, so later
		// calls see no main scene.
		if (m_SceneObject != null) {
			GameObject.Destroy(m_SceneObject);
			m_SceneObject = null;
		}
	}

	/// <summary>
	/// 指定シーンが読み込まれていたら破棄
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static void RemoveScene(string scene)
	{
		// Checks the main scene and then the additive container. One call can destroy both when
		// the names match.
		if (m_SceneObject != null && string.Compare(m_SceneObject.name, scene) == 0) {
			GameObject.Destroy(m_SceneObject);
			m_SceneObject = null;
		}

		GameObject add_obj = Utility.FindGameObject(AdditiveSceneObject, scene);
		if (add_obj != null) {
			GameObject.Destroy(add_obj);
			add_obj = null;
		}
	}

	/// <summary>
	/// 指定シーンが読み込まれていたら破棄
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static void RemoveScene(SceneManager.SceneList scene)
	{
		// Unmapped values are ignored.
		string dir = string.Empty;
		if (sceneDir.TryGetValue(scene, out dir))
		{
			RemoveScene(dir);
		}
	}

	public static void RemoveAllAdditiveScene()
	{
		// Unity's Destroy is deferred, so destroying children while iterating the transform does
		// not disturb the loop. This requires the additive container to exist.
		foreach(Transform child in AdditiveSceneObject.transform)
		{
			GameObject.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// シーン読み込み確認.
	/// </summary>
	public static bool IsExistScene(string scene)
	{
		// The main scene is checked first, then the additive container.
		if (m_SceneObject != null && string.Compare(m_SceneObject.name, scene) == 0) {
			return true;
		}

		GameObject add_obj = Utility.FindGameObject(AdditiveSceneObject, scene);
		if (add_obj != null) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// シーン読み込み確認.
	/// </summary>
	public static bool IsExistScene(SceneManager.SceneList scene)
	{
		string dir = string.Empty;
		if (sceneDir.TryGetValue(scene, out dir))
		{
			return SceneManager.IsExistScene(dir);
		}
		return false;
	}

	/// <summary>
	/// 読み込んでいるシーンオブジェクト取得 
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static GameObject GetSceneObject(string scene)
	{
		// The main scene takes priority over an additive object with the same name.
		if (m_SceneObject != null && string.Compare(m_SceneObject.name, scene) == 0) {
			return m_SceneObject;
		}

		GameObject add_obj = Utility.FindGameObject(AdditiveSceneObject, scene);
		return add_obj;
	}

	/// <summary>
	/// 画面遷移
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static void ReturnToScene(SceneManager.SceneList scene,
									  SceneManager.Type sceneType = SceneManager.Type.Object,
									  bool stack = true,
									  float fadeTime = CHANGE_SCENE_FADE_DEFAULT_TIME,
									  bool fadein = true,
									  bool release = true,
									  bool initialize = false,
									  bool fadeout = true,
									  params KeyValuePair<string, object>[] args )
	{

		// Unmapped values do nothing. The defaults give a stacked prefab scene with fade out and
		// fade in, resource release, and no reinitialisation.
		string dir = string.Empty;
		if(sceneDir.TryGetValue(scene,out dir))
		{
			ChangeScene(dir,sceneType, stack,fadeTime,fadein,release,initialize,fadeout, args );
		}
	}

	/// <summary>
	/// Changes the scene.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public static void ChangeScene(string scene,
								   SceneManager.Type type,
								   bool stack,
								   float fade_time,
								   bool fadein,
								   bool release,
								   bool initialize,
								   bool fadeout,
								   params KeyValuePair<string, object>[] args)
	{
		// For prefab types, strips every character other than letters, digits and underscore, so
		// "../my_page" becomes "my_page". The change is dropped silently when no prefab has that
		// name. Level names skip both checks.
		if (type == SceneManager.Type.Object || type == SceneManager.Type.AdditiveObject) {
			scene = new Regex("[^0-9A-Za-z_]").Replace(scene, string.Empty);
			if (Resources.Load(PATH + scene) == null) {
				// シーンが見つからない
				return;
			}
		}
		if (SceneManager.IsTutorial)
		{
			stack = false;
		}
		//コールバック、ここから
		if(SceneManager.m_changeSceneStartDelegate != null)
		{
			// Fires before any state is changed.
			SceneManager.m_changeSceneStartDelegate(); 
		}
		// Replaces any earlier target, so a change already in the chain continues toward this
		// scene instead.
		m_NextScene = new SceneManager.Scene(scene, type, stack, args);
		SceneManager.m_FadeTime = fade_time;
		m_Fadein = fadein;
		m_NotifyFadein = fadein;
		// The return values decide whether Wait later sends the connect and asset-bundle messages.
		m_NotifyConnect = ConnectManager.Request(m_NextScene.name, m_NextScene.args);
		m_NotifyAssetBundle = AssetBundleManager.Load(m_NextScene.name, m_NextScene.args);
		// A low-memory warning forces a resource unload on this change only, and the warning is
		// consumed.
		m_Release = release || StaticManager.LowMemoryWarning;
		StaticManager.LowMemoryWarning = false;
		m_Initialize = initialize;
		// Without a fade-out, the chain goes straight to removing the old scene on the next
		// Update.
		if (fadeout) {
			Fade.Start(Color.black, fade_time);
			m_Proc.Func = SceneManager.WaitFadeout;
		}
		else {
			m_Proc.Func = SceneManager.RemoveScene;
		}
		// Called before anything loads, while m_CurrentScene still holds the scene being left.
		SceneMessenger.SceneChangeCallback(m_CurrentScene.name, m_NextScene.name);
	}

	/// <summary>
	/// 前の画面へ
	/// </summary>
	public static void BackScene()
	{
		// mypageなら新規画面遷移の代わりに終了確認ダイアログを開く
		string mypage_path;
		// On my page, going back opens the quit dialog instead of changing screens.
		if (sceneDir.TryGetValue(SceneManager.SceneList.MyPage, out mypage_path) &&
			SceneManager.m_CurrentScene.name == mypage_path){
			StaticManager.OpenQuitDialog (null);
			return;
		}
		// The cast picks the Dictionary overload.
		BackScene(CHANGE_SCENE_FADE_DEFAULT_TIME, (Dictionary<string, object>)null);
	}

	/// <summary>
	/// 前の画面へ
	/// </summary>
	public static void BackScene(Dictionary<string, object> args)
	{
		BackScene(CHANGE_SCENE_FADE_DEFAULT_TIME, args);
	}

	/// <summary>
	/// 前の画面へ
	/// </summary>
	public static void BackScene(float fade_time, Dictionary<string, object> args = null)
	{
		BackScene(fade_time, true, args);
	}

	/// <summary>
	/// 前の画面へ
	/// </summary>
	public static void BackScene(float fade_time, bool fadein, Dictionary<string, object> args = null)
	{
		if (!IsBackScene) {
			return;
		}
		SceneManager.Scene scene = SceneManager.PeekScene;
		// When the newest entry is title, the quit dialog opens and the stack stays unchanged.
		if (scene != null && string.Compare(scene.name, "title") == 0) {
			StaticManager.OpenQuitDialog(null);
		}
		else {
			// Entries equal to the current scene are discarded and the search repeats. With stack
			// [B, B, A] while showing B, both B entries are dropped and the change goes to A.
			if (CheckScene(scene, m_CurrentScene)) {
				m_SceneStack.RemoveAt(0);
				BackScene(fade_time, fadein, args);
				return;
			}
			// The given args replace the stored ones and are also used for the connect and bundle
			// requests.
			if (args != null) {
				scene.args = args;
			}
			// Keeps the scene being left from being pushed back on the stack when WaitChangeScene
			// completes.
			m_LastScene.stack = false;
			// Unlike ChangeScene, this path always fades out, skips the start delegate and
			// SceneMessenger, and keeps the current m_Release and m_Initialize values.
			m_NextScene = SceneManager.PopScene;
			m_FadeTime = fade_time;
			m_Fadein = fadein;
			Fade.Start(Color.black, fade_time);
			m_NotifyFadein = fadein;
			m_NotifyConnect = ConnectManager.Request(m_NextScene.name, m_NextScene.args);
			m_NotifyAssetBundle = AssetBundleManager.Load(m_NextScene.name, m_NextScene.args);
			m_Proc.Func = SceneManager.WaitFadeout;
		}
	}

	public static void SkipScene(SceneManager.SceneList tgt_)
	{
		if(m_SceneStack.Count <= 0)
		{
			return;
		}
		SceneManager.Scene scene = SceneManager.m_SceneStack[0];
		// Drops the newest entry only when it names tgt_; otherwise the stack is unchanged.
		if(scene.name == sceneDir[tgt_])
		{
			scene = SceneManager.PopScene;
		}
	}

	public static void ReDownload()
	{
		// Stops downloads, BGM, sound effects and voice before the change is queued.
		AssetBundleManager.Abort();
		BgmManager.EndCurrentBGM();
		SeManager.AllFinalize();
		VoiceManager.AllFinalize();
		// A prefab change that is not stacked, has no fade-out and sets both release and
		// initialize, so the UI is reinitialised and the stack is cleared.
		SceneManager.ChangeScene("re_download", SceneManager.Type.Object, false, CHANGE_SCENE_FADE_DEFAULT_TIME, true, true, true, false);

		// Runs right after the change is queued, not after it completes.
		if( SceneManager.IsExistScene("in_app_purchase_init") ){
			SceneManager.RemoveScene("in_app_purchase_init");
		}
	}


	public static void ReturnBattle()
	{
		// The AdditiveLevel type skips the prefab check, and the scene is not stacked. fadeout
		// takes its default of true.
		SceneManager.ReturnToScene(SceneManager.SceneList.Battle, SceneManager.Type.AdditiveLevel, false, CHANGE_SCENE_FADE_DEFAULT_TIME, true, true, false);
		SceneMessenger.SceneChangeCallback(m_CurrentScene.name, "work_battle");

		if( SceneManager.IsExistScene("in_app_purchase_init") ){
			SceneManager.RemoveScene("in_app_purchase_init");
		}
	}

	// シーン消去デリゲート設定
	public static void SetRemovedSceneDelegate(Action dlgt)
	{
		// Uses +=, so several handlers can be registered and each fires once per change. The
		// matching Remove method unregisters one.
		SceneManager.m_RemovedSceneDelegate += dlgt;
	}

	// シーン消去デリゲート・リムーブ
	public static void RemoveRemovedSceneDelegate(Action dlgt)
	{
		SceneManager.m_RemovedSceneDelegate -= dlgt;
	}

	// シーン切り替え後デリゲート設定
	public static void SetLoadedSceneDelegate(Action dlgt)
	{
		SceneManager.m_LoadedSceneDelegate += dlgt;
	}

	// シーン切り替え後デリケート・リムーブ
	public static void RemoveLoadedSceneDelegate(Action dlgt)
	{
		SceneManager.m_LoadedSceneDelegate -= dlgt;
	}

	// シーン切り替え前デリケート・セット
	public static void SetChangeSceneStartDelegate(Action dlgt)
	{
		SceneManager.m_changeSceneStartDelegate += dlgt;
	}

	// シーン切り替え前デリケート・リムーブ
	public static void RemoveChangeSceneStartDelegate(Action dlgt)
	{
		SceneManager.m_changeSceneStartDelegate -= dlgt;
	}


	public static void ClearStackScene()
	{
		// WaitChangeScene also calls this at the end of a change with initialize set.
		m_SceneStack.Clear();
	}

	public static void RemoveLastStack()
	{
		// Removes the newest entry.
		if( m_SceneStack.Count > 0){
			m_SceneStack.RemoveAt(0);
		}
	}

	public static bool IsCurrentScene(string scene)
	{
		if (m_CurrentScene == null) {
			return false;
		}
		if (string.Compare(m_CurrentScene.name, scene) != 0) {
			return false;
		}
		return true;
	}

	public static bool IsNextScene(string scene)
	{
		// m_NextScene is non-null only while a change is in progress.
		if (m_NextScene == null) {
			return false;
		}
		if (string.Compare(m_NextScene.name, scene) != 0) {
			return false;
		}
		return true;
	}

	public static bool IsPrevScene(string scene)
	{
		if (m_PrevScene == null) {
			return false;
		}
		if (string.Compare(m_PrevScene.name, scene) != 0) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// シーン上で管理するUIGroup登録.
	/// </summary>
	/// <param name="uiGroupName">UIGroup名</param>
	public static void AddUiGroupCurrentManage(string uiGroupName)
	{
		// Duplicate names are ignored.
		if(listUiGroup.Contains(uiGroupName) == false)
		{
			listUiGroup.Add(uiGroupName);
		}
	}

	/// <summary>
	/// シーン上で管理するUIGroup削除.
	/// </summary>
	/// <param name="uiGroupName">UIGroup名</param>
	public static void RemoveUiGroupCurrentManage(string uiGroupName)
	{
		if(listUiGroup.Contains(uiGroupName))
		{
			listUiGroup.Remove(uiGroupName);
		}
	}

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
	}

	/// <summary>
	/// シーンの遷移タイプを変更する
	/// </summary>
	/// <param name="type">Type.</param>
	private static void ChangeSceneType(string name, SceneManager.Type type)
	{
		// Object goes through Load, which destroys the main scene. AdditiveObject keeps the main
		// scene.
		switch (type) {
		case SceneManager.Type.Object:
				SceneManager.Load(name);
			break;
		case SceneManager.Type.AdditiveObject:
				SceneManager.LoadAdditive(name);
			break;
		case SceneManager.Type.Level:
				SceneManager.LoadLevel(name);
			break;
		case SceneManager.Type.AdditiveLevel:
				SceneManager.LoadLevelAdditive(name);
			break;
		}
	}

	/// <summary>
	/// シーンスタック追加
	/// </summary>
	/// <param name="scene">Scene.</param>
	private static void StackScene(SceneManager.Scene scene)
	{
		// An entry equal to the newest one is not pushed twice in a row. Equal entries that are
		// not adjacent are allowed.
		if (SceneManager.PeekScene != null && CheckScene(SceneManager.PeekScene, scene)) {
			return;
		}
		if (m_SceneStack.Count >= SCENE_STACK_NUM) {
			m_SceneStack.RemoveAt(m_SceneStack.Count - 1);
		}
		m_SceneStack.Insert(0, scene);
	}

	/// <summary>
	/// シーン情報比較
	/// </summary>
	/// <returns><c>true</c>, if scene was checked, <c>false</c> otherwise.</returns>
	/// <param name="a">比較するシーン</param>
	/// <param name="b">比較するシーン</param>
	private static bool CheckScene(SceneManager.Scene a, SceneManager.Scene b)
	{
		// Two scenes are equal only when name, type and args all match, with args compared by
		// ObjectUtils.IsEqualDictionary.
		if (string.Compare(a.name, b.name) != 0) {
			return false;
		}
		if (a.type != b.type) {
			return false;
		}
		if (ObjectUtils.IsEqualDictionary(a.args, b.args) == false) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// フェードアウト待機
	/// </summary>
	private static void WaitFadeout()
	{
		// Polled every frame. The message tells the old scene its fade-out is done, just before
		// the next step destroys it.
		if (Fade.IsDone) {
			SceneManager.m_Proc.Func = SceneManager.RemoveScene;
			if (m_SceneObject != null) {
				m_SceneObject.SendMessage("SendCompleteFadeout", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// シーンの削除
	/// </summary>
	private static void RemoveScene()
	{
		// The object is handed to StaticManager.Pop before Remove destroys it.
		StaticManager.Pop(m_SceneObject);
		SceneManager.Remove();
		for(int ii = 0; ii < listUiGroup.Count; ++ii)
		{
			UIManager.ClearGroup(listUiGroup[ii]);
		}
		listUiGroup.Clear();
		SceneManager.m_Proc.Func = SceneManager.RemoveAsset;
	}

	/// <summary>
	/// アセットの破棄
	/// </summary>
	private static void RemoveAsset()
	{
		// m_LastScene has not advanced yet, so these are the bundles of the scene being left,
		// unloaded with the same args used to load them.
		if (SceneManager.m_LastScene != null) {
			AssetBundleManager.Unload(SceneManager.m_LastScene.name, SceneManager.m_LastScene.args);
		}
		if (SceneManager.m_Initialize) {
			RemoveAllAdditiveScene();
		}
		SceneManager.m_Proc.Func = SceneManager.RemovedScene;
	}

	/// <summary>
	/// シーンの後処理
	/// </summary>
	private static void RemovedScene()
	{
		// UIManager.Clear runs on every change; Termination runs only with initialize set.
		UIManager.Clear();
		if (SceneManager.m_Initialize) {
			SingletonBase<UIManager>.Instance.Termination();
		}
		if(SceneManager.m_RemovedSceneDelegate != null)
		{
			SceneManager.m_RemovedSceneDelegate();
		}
		// Three exits: release resources first; go straight to loading if bundles are ready;
		// otherwise show the Waiting screen and wait.
		if (SceneManager.m_Release) {
			SceneManager.m_Proc.Func = SceneManager.UnloadResource;
		}
		else if (AssetBundleManager.IsDone) {
			SceneManager.m_Proc.Func = SceneManager.ChangeScene;
		}
		else {
			if (SceneManager.m_Initialize == false) {
				// The Waiting screen is an icon-only additive prefab. It is skipped on initialize
				// changes, whose additive scenes RemoveAsset has just destroyed.
				SceneManager.LoadAdditive(SceneManager.SceneList.Waiting);
				AssetBundleWaitMain.Mode = AssetBundleWaitMain.DisplayMode.IconOnly;
			}
			SceneManager.m_Proc.Func = SceneManager.WaitAssetBundle;
		}
	}

	/// <summary>
	/// リソースの解放
	/// </summary>
	private static void UnloadResource()
	{
		SceneManager.m_AsyncOperationResource = Resources.UnloadUnusedAssets();
		AssetManager.Purge();
		// Cleared so the unload runs only once per request.
		SceneManager.m_Release = false;
		SceneManager.m_Proc.Func = SceneManager.WaitUnloadResource;
	}

	/// <summary>
	/// リソースの解放を待機
	/// </summary>
	private static void WaitUnloadResource()
	{
		// Polled every frame until Unity finishes unloading. GC.Collect then runs once.
		if (SceneManager.m_AsyncOperationResource.isDone == false) {
			return;
		}

		// GC処理を明示的に呼ぶ
		System.GC.Collect();

		// The same choice as at the end of RemovedScene.
		if (AssetBundleManager.IsDone) {
			SceneManager.m_Proc.Func = SceneManager.ChangeScene;
		}
		else {
			if (SceneManager.m_Initialize == false) {
				SceneManager.LoadAdditive(SceneManager.SceneList.Waiting);
				AssetBundleWaitMain.Mode = AssetBundleWaitMain.DisplayMode.IconOnly;
			}
			SceneManager.m_Proc.Func = SceneManager.WaitAssetBundle;
		}
	}

	/// <summary>
	/// アセットバンドルの取得待機
	/// </summary>
	private static void WaitAssetBundle()
	{
		if (AssetBundleManager.IsDone == false) {
			return;
		}
		if (SceneManager.m_Initialize == false) {
			// Removes the Waiting screen only in the case where it was shown.
			SceneManager.RemoveScene(SceneList.Waiting);
		}
		SceneManager.m_Proc.Func = SceneManager.ChangeScene;
	}

	/// <summary>
	/// 次のシーンへ変更
	/// </summary>
	private static void ChangeScene()
	{
		// Retries every frame until the UIManager singleton exists.
		if (SingletonBase<UIManager>.Instance == null) {
			return;
		}
		if (SceneManager.m_Initialize) {
			SingletonBase<UIManager>.Instance.Initialize();
		}
		BgmManager.StartOnSceneChange(SceneManager.m_NextScene.name);
		// m_LastScene still holds the scene being left at this point.
		SceneManager.m_PrevScene = SceneManager.m_LastScene;
		m_CurrentScene = SceneManager.m_NextScene;
		// A prefab scene exists immediately. A level scene is picked up by Update later, and
		// WaitChangeScene waits for it.
		SceneManager.ChangeSceneType(SceneManager.m_NextScene.name, SceneManager.m_NextScene.type);
		SceneManager.m_Proc.FuncExec = SceneManager.WaitChangeScene;
	}

	/// <summary>
	/// 次のシーンへ変更を待機
	/// </summary>
	private static void WaitChangeScene()
	{
		// A null operation means no level load is pending, so the new scene object is in place.
		if (SceneManager.m_AsyncOperationScene == null) {
			// If A had stack set and B is loaded, A is pushed here. It is not pushed when A equals
			// B.
			if (SceneManager.m_LastScene != null && SceneManager.m_LastScene.stack && (CheckScene(SceneManager.m_NextScene, SceneManager.m_LastScene) == false)) {
				StackScene(SceneManager.m_LastScene);
			}
			// The new scene object is handed to StaticManager.Push after it has loaded.
			StaticManager.Push(SceneManager.m_SceneObject);
			if (m_LoadedSceneDelegate != null)
			{
				m_LoadedSceneDelegate();
			}
			SceneManager.m_LastScene = SceneManager.m_NextScene;
			SceneManager.m_NextScene = null;
			if (SceneManager.m_Fadein) {
				Fade.Start(Color.clear, SceneManager.m_FadeTime);
			}
			SceneManager.m_Proc.Func = SceneManager.Wait;
			// Shows the indicator only when the connection is still running, a connect message is
			// owed, and the indicator is not already shown.
			if (ConnectManager.IsDone == false && SceneManager.m_NotifyConnect && SceneManager.m_ConnectWaitIndicator == false) {
				SystemFunction.ShowIndicator(true, true);
				SceneManager.m_ConnectWaitIndicator = true;
			}
			// Runs after the push above, so an initialize change always leaves the stack empty.
			if (SceneManager.m_Initialize) {
				ClearStackScene();
				SceneManager.m_Initialize = false;
			}
		}
	}

	/// <summary>
	/// Final step: sends each owed message once its operation is done. Connect sends success or
	/// failure depending on ConnectManager.IsSuccess.
	/// </summary>
	private static void Wait()
	{
		if (Fade.IsDone) {
			if (SceneManager.m_NotifyFadein) {
				SceneManager.m_NotifyFadein = false;
				if (SceneManager.m_SceneObject != null) {
					SceneManager.m_SceneObject.SendMessage("SendCompleteFadein", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		if (ConnectManager.IsDone) {
			if (SceneManager.m_NotifyConnect) {
				SceneManager.m_NotifyConnect = false;
				if (SceneManager.m_SceneObject != null) {
					if (ConnectManager.IsSuccess) {
						SceneManager.m_SceneObject.SendMessage("SendCompleteConnect", SendMessageOptions.DontRequireReceiver);
					}
					else {
						SceneManager.m_SceneObject.SendMessage("SendFailedConnect", SendMessageOptions.DontRequireReceiver);
					}
				}
				if (SceneManager.m_ConnectWaitIndicator) {
					SystemFunction.ShowIndicator(false, true);
					SceneManager.m_ConnectWaitIndicator = false;
				}
			}
		}
		if (AssetBundleManager.IsDone) {
			if (SceneManager.m_NotifyAssetBundle) {
				SceneManager.m_NotifyAssetBundle = false;
				if (SceneManager.m_SceneObject != null) {
					SceneManager.m_SceneObject.SendMessage("SendCompleteAssetBundle", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		// Once every owed message is sent, the chain idles until the next change.
		if (SceneManager.m_NotifyFadein == false && SceneManager.m_NotifyConnect == false && SceneManager.m_NotifyAssetBundle == false) {
			SceneManager.m_Proc.Func = null;
		}
	}
}

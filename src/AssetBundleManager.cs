/*
 * Maps scene names to lists of asset-folder prefixes, then fetches the bundles under those
 * prefixes on entry and releases them on exit. Load records the scene and arguments for retry and
 * picks a prefix list. Each prefix is matched against ABD.DirectoryDictionary and expanded through
 * ABD.Manifest.GetDependencies into per-file entries. Each entry is queued on AssetBundleDownload
 * or, when that declines it, on AssetBundleLoad, and LoadStorageOrDownloadStart then starts both
 * queues. CallbackDownload and CallbackLoad reset the static mode and success flags, and each one
 * tells the AssetBundleWaitMain singleton to complete when it finds IsDone true. Unload uses the
 * same lists to queue entries with AssetBundleData and flushes them with UnloadExec; all state is
 * static, so a new request overwrites the flags and retry target of the previous one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// None of the static methods read the singleton instance; the instance only adds the destroy hook
/// that clears the retry target and the delegates.
/// </summary>
public class AssetBundleManager : SingletonBase<AssetBundleManager>
{
	/// <summary>
	/// Per-phase state. Loading is set only when the matching start call reports that it began
	/// work, and the callbacks, Abort or the retry handler put it back to Wait.
	/// </summary>
	private enum Mode
	{
		Wait,
		Loading
	}

	/// <summary>
	/// Each constant is matched as a prefix with StartsWith, not as an exact folder. It therefore
	/// takes in every directory key beneath it and any sibling whose name merely begins the same
	/// way: Guild also matches keys under Guild_icon, and Card matches the CpOrderPanel folder
	/// under Card/Prefab.
	/// </summary>
	public static class MenuDir
	{
		public const string Live2D = "Assets/Design/Live2D/Prefabs";

		public const string CommonPartsPrefab = "Assets/Design/MenuUI/CommonPartsPrefab";

		public const string Belongings = "Assets/Design/MenuUI/MenuFlow/Unit/Belongings";

		public const string Card = "Assets/Design/MenuUI/Card";

		public const string CardObtain = "Assets/Design/MenuUI/MenuFlow/CardObtain";

		public const string CoinCharge = "Assets/Design/MenuUI/MenuFlow/Shop/CoinCharge";

		public const string CreateInheritID = "Assets/Design/MenuUI/MenuFlow/Option/CreateInheritID";

		public const string DevelopingPartsList = "Assets/Design/MenuUI/MenuFlow/Unit/PartsDevelopment/DevelopingPartsList";

		public const string EnforceMain = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain";

		public const string Fonts = "Assets/Design/Fonts";

		public const string FriendTabBar = "Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar";

		public const string GashaMenu = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu";

		public const string GashaAnim = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaAnimation";

		public const string PickupGashaIntro = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaDescription";

		public const string ChipClearingHouse = "Assets/Design/MenuUI/MenuFlow/ChipClearingHouse";

		public const string CommonTrader = "Assets/Design/MenuUI/MenuFlow/CommonTrader";

		public const string GoodsList = "Assets/Design/MenuUI/MenuFlow/Shop/GoodsList";

		public const string LoginBonus = "Assets/Design/MenuUI/LoginFlow/LoginBonus";

		public const string MainSynEvo = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesizeEvo/MainSynEvo";

		public const string ManageDevelopment = "Assets/Design/MenuUI/MenuFlow/Unit/PartsDevelopment/ManageDevelopment";

		public const string Trader = "Assets/Design/MenuUI/MenuFlow/Unit/Trade";

		public const string ManageSynthesization = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/ManageSynthesization";

		public const string MissionSelection = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection";

		public const string MissionSelectionSpecificList = "Assets/Design/MenuUI/MenuFlow/Map/SpecificList/Prefab";

		public const string MyPage = "Assets/Design/MenuUI/MenuFlow/MyPage";

		public const string NameChange = "Assets/Design/MenuUI/MenuFlow/Option/NameChange";

		public const string Notifications = "Assets/Design/MenuUI/MenuFlow/Option/Notifications";

		public const string OptionList = "Assets/Design/MenuUI/MenuFlow/Option/OptionList";

		public const string PresentBox = "Assets/Design/MenuUI/MenuFlow/PresentBox";

		public const string QuestClear = "Assets/Design/MenuUI/MenuFlow/Map/QuestClear";

		public const string RegularObjects = "Assets/Design/MenuUI/MenuFlow/RegularObjects";

		public const string ScenarioSelection = "Assets/Design/MenuUI/MenuFlow/Option/ScenarioSelection";

		public const string SellItems = "Assets/Design/MenuUI/MenuFlow/Unit/SellItems";

		public const string SerialCode = "Assets/Design/MenuUI/MenuFlow/Option/SerialCode";

		public const string ShowPolicy = "Assets/Design/MenuUI/MenuFlow/Shop/ShowPolicy";

		public const string StatusMission = "Assets/Design/MenuUI/MenuFlow/Map/StatusMission";

		public const string StorySystem = "Assets/Design/MenuUI/MenuFlow/StorySystem";

		public const string DramaScene = "Assets/Design/MenuUI/MenuFlow/Drama";

		public const string SynAnimation = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynAnimation";

		public const string SynResult = "Assets/Design/MenuUI/MenuFlow/Unit/UnitSynthesize/SynResult";

		public const string SystemOptions = "Assets/Design/MenuUI/MenuFlow/Option/SystemOptions";

		public const string TeamConfirmation = "Assets/Design/MenuUI/MenuFlow/Map/TeamConfirmation";

		public const string UnitCardList = "Assets/Design/MenuUI/MenuFlow/Unit/UnitCardList";

		public const string PilotMainMenu = "Assets/Design/MenuUI/MenuFlow/PilotMainMenu";

		public const string UnitMenu = "Assets/Design/MenuUI/MenuFlow/Unit/UnitMenu";

		public const string UserInfo = "Assets/Design/MenuUI/MenuFlow/UserInfo";

		public const string SortAndFilter = "Assets/Design/MenuUI/MenuFlow/SortAndFilter";

		public const string Event = "Assets/Design/MenuUI/MenuFlow/Map/Event";

		public const string UserPartyWindow = "Assets/Design/MenuUI/MenuFlow/UserPartyWindow";

		public const string Title = "Assets/Design/MenuUI/LoginFlow/Title";

		public const string TutorialPrologue = "Assets/Design/Textures/TutorialEpilogue/";

		public const string PvpMenu = "Assets/Design/MenuUI/MenuFlow/PvP/PvpMenu";

		public const string PvpFormation = "Assets/Design/MenuUI/MenuFlow/PvP/PvpFormation";

		public const string UnitEvolveMenu = "Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu";

		public const string DominationQuest = "Assets/Design/MenuUI/MenuFlow/NewChallenge";

		public const string UnitTrader = "Assets/Design/MenuUI/MenuFlow/UnitTrader";

		public const string LimitExtension = "Assets/Design/MenuUI/MenuFlow/LimitExtension";

		public const string VParts = "Assets/Design/MenuUI/MenuFlow/Vparts";

		public const string Chat = "Assets/Design/MenuUI/MenuFlow/Chat";

		public const string LimitItem = "Assets/Design/MenuUI/MenuFlow/ItemLimit";

		public const string Collection = "Assets/Design/MenuUI/MenuFlow/Unit/Collection";

		public const string TreasureChest = "Assets/Design/MenuUI/MenuFlow/Map/PremiumPresent";

		public const string CpOrder = "Assets/Design/MenuUI/MenuFlow/CpOrder";

		public const string CpOrderPanel = "Assets/Design/MenuUI/Card/Prefab/PilotPartsTree";

		public const string Gekitai = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent";

		public const string UnitQuest = "Assets/Design/MenuUI/MenuFlow/UnitQuest";

		public const string Battle = "Assets/Design/Prefabs/Battle";

		public const string Multi = "Assets/Design/FieldMap/Map/Prefab";

		public const string MultiCommonDialog = "Assets/Design/FieldMap/UI/Prefab/Common";

		public const string MultiMapAtlas = "Assets/Design/FieldMap/Map/Atlas";

		public const string MultiMapMaterial = "Assets/Design/FieldMap/Map/Materials";

		public const string MultiUi = "Assets/Design/FieldMap/UI/Prefab";

		public const string MultiLobby = "Assets/Design/MenuUI/MenuFlow/Multi/MultiMatching/Prefab";

		public const string MultiFormation = "Assets/Design/MenuUI/MenuFlow/Multi/MultiFormation";

		public const string Guild = "Assets/Design/MenuUI/MenuFlow/Guild";

		public const string GuildIcon = "Assets/Design/MenuUI/MenuFlow/Guild_icon";

		public const string Launcher = "Assets/Design/MenuUI/MenuFlow/Launcher/Prefab";

		public const string CampaignList = "Assets/Design/MenuUI/MenuFlow/CampaignList/Prefab";

		public const string BattleMovie = "Assets/Design/Prefabs/BattleMovie";

		public const string DebugUI = "Assets/Design/Prefabs/Debug";
	}

	/// <summary>
	/// Each array below is the prefix set for one scene group, and Load and Unload pick the same
	/// array for the same scene name. A folder added here is fetched on entry and released on exit,
	/// and shared folders such as Card or Live2D are queued for release whenever any scene using
	/// them is left.
	/// </summary>
	private static string[] TitleDownloadDir = new string[2] { MenuDir.Title, MenuDir.CoinCharge };

	private static string[] LoginDownloadDir = new string[1] { MenuDir.LoginBonus };

	/// <summary>
	/// The last entry is a literal with the same value as MenuDir.GuildIcon, so editing that
	/// constant does not change this list.
	/// </summary>
	private static string[] MyPageDownloadDir = new string[17]
	{
		MenuDir.Live2D,
		MenuDir.MyPage,
		MenuDir.Card,
		MenuDir.StatusMission,
		MenuDir.UserInfo,
		MenuDir.SortAndFilter,
		MenuDir.CardObtain,
		MenuDir.CoinCharge,
		MenuDir.PickupGashaIntro,
		MenuDir.LimitExtension,
		MenuDir.VParts,
		MenuDir.Chat,
		MenuDir.TreasureChest,
		MenuDir.CpOrder,
		MenuDir.Launcher,
		MenuDir.CampaignList,
		"Assets/Design/MenuUI/MenuFlow/Guild_icon"
	};

	private static string[] PresentBoxDownloadDir = new string[10]
	{
		MenuDir.Live2D,
		MenuDir.PresentBox,
		MenuDir.CardObtain,
		MenuDir.PickupGashaIntro,
		MenuDir.Card,
		MenuDir.VParts,
		MenuDir.Launcher,
		MenuDir.StatusMission,
		MenuDir.SellItems,
		MenuDir.UnitCardList
	};

	private static string[] MissionSelectionDownloadDir = new string[16]
	{
		MenuDir.MissionSelection,
		MenuDir.LimitExtension,
		MenuDir.Live2D,
		MenuDir.UserInfo,
		MenuDir.Card,
		MenuDir.CardObtain,
		MenuDir.CoinCharge,
		MenuDir.Event,
		MenuDir.PickupGashaIntro,
		MenuDir.CommonPartsPrefab,
		MenuDir.VParts,
		MenuDir.CpOrder,
		MenuDir.Launcher,
		MenuDir.StatusMission,
		MenuDir.MissionSelectionSpecificList,
		MenuDir.TreasureChest
	};

	private static string[] TeamConfirmationDownloadDir = new string[10]
	{
		MenuDir.Live2D,
		MenuDir.TeamConfirmation,
		MenuDir.Card,
		MenuDir.StorySystem,
		MenuDir.UserPartyWindow,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] PilotMainMenuDownloadDir = new string[8]
	{
		MenuDir.Live2D,
		MenuDir.PilotMainMenu,
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] UnitMainMenuDownloadDir = new string[6]
	{
		MenuDir.Live2D,
		MenuDir.UnitMenu,
		MenuDir.Card,
		MenuDir.UserPartyWindow,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter
	};

	private static string[] UnitCardListDownloadDir = new string[4]
	{
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.Live2D
	};

	private static string[] BelongingsDownloadDir = new string[9]
	{
		MenuDir.Belongings,
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Live2D,
		MenuDir.Launcher,
		MenuDir.StatusMission,
		MenuDir.CpOrder
	};

	private static string[] SellDownloadDir = new string[9]
	{
		MenuDir.SellItems,
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.Belongings,
		MenuDir.Live2D,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] ReinforcementDownloadDir = new string[8]
	{
		MenuDir.EnforceMain,
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Live2D,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] TraderDownloadDir = new string[9]
	{
		MenuDir.Trader,
		MenuDir.Card,
		MenuDir.CardObtain,
		MenuDir.VParts,
		MenuDir.SortAndFilter,
		MenuDir.CpOrder,
		MenuDir.Live2D,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] SynthesizationDownloadDir = new string[11]
	{
		MenuDir.ManageSynthesization,
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.SynAnimation,
		MenuDir.SynResult,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Live2D,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] FriendDownloadDir = new string[8]
	{
		MenuDir.FriendTabBar,
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Live2D,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] GashaMenuDownloadDir = new string[13]
	{
		MenuDir.GashaMenu,
		MenuDir.GashaAnim,
		MenuDir.CoinCharge,
		MenuDir.CardObtain,
		MenuDir.Card,
		MenuDir.SortAndFilter,
		MenuDir.UnitCardList,
		MenuDir.CpOrder,
		MenuDir.Live2D,
		MenuDir.Belongings,
		MenuDir.Launcher,
		MenuDir.StatusMission,
		MenuDir.BattleMovie
	};

	private static string[] GoodsListDownloadDir = new string[6]
	{
		MenuDir.GoodsList,
		MenuDir.CoinCharge,
		MenuDir.CpOrder,
		MenuDir.CpOrderPanel,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] SerialCodeDownloadDir = new string[1] { MenuDir.SerialCode };

	private static string[] CreateInheritIDDownloadDir = new string[1] { MenuDir.CreateInheritID };

	private static string[] NameChangeDownloadDir = new string[1] { MenuDir.NameChange };

	private static string[] NotificationsDownloadDir = new string[1] { MenuDir.Notifications };

	private static string[] OptionListDownloadDir = new string[7]
	{
		MenuDir.OptionList,
		MenuDir.StorySystem,
		MenuDir.UserInfo,
		MenuDir.CpOrder,
		MenuDir.CpOrderPanel,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] ScenarioSelectionDownloadDir = new string[4]
	{
		MenuDir.ScenarioSelection,
		MenuDir.StorySystem,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] SystemOptionsDownloadDir = new string[1] { MenuDir.SystemOptions };

	private static string[] EventDetailDownloadDir = new string[3]
	{
		MenuDir.Event,
		MenuDir.Card,
		MenuDir.Live2D
	};

	private static string[] UserPartyWindowDownloadDir = new string[8]
	{
		MenuDir.Card,
		MenuDir.UserPartyWindow,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Live2D,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] VSFormationDownloadDir = new string[10]
	{
		MenuDir.Card,
		MenuDir.PvpFormation,
		MenuDir.SortAndFilter,
		MenuDir.CoinCharge,
		MenuDir.VParts,
		MenuDir.CommonPartsPrefab,
		MenuDir.CpOrder,
		MenuDir.Live2D,
		MenuDir.PvpMenu,
		MenuDir.TeamConfirmation
	};

	private static string[] VSMenuDownloadDir = new string[5]
	{
		MenuDir.PvpMenu,
		MenuDir.CpOrder,
		MenuDir.CpOrderPanel,
		MenuDir.Card,
		MenuDir.Live2D
	};

	private static string[] DominationChallengeDownloadDir = new string[8]
	{
		MenuDir.DominationQuest,
		MenuDir.Event,
		MenuDir.Card,
		MenuDir.CommonPartsPrefab,
		MenuDir.CoinCharge,
		MenuDir.CpOrder,
		MenuDir.UserInfo,
		MenuDir.Live2D
	};

	private static string[] UnitTraderDownloadDir = new string[9]
	{
		MenuDir.UnitTrader,
		MenuDir.CardObtain,
		MenuDir.Card,
		MenuDir.PickupGashaIntro,
		MenuDir.CoinCharge,
		MenuDir.Live2D,
		MenuDir.GoodsList,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] CollectionsDownloadDir = new string[5]
	{
		MenuDir.Collection,
		MenuDir.Card,
		MenuDir.Live2D,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	/// <summary>
	/// Shared by the chip_trader, pilot_chip_trader and medal_trader scene names.
	/// </summary>
	private static string[] CommonTraderDownloadDir = new string[8]
	{
		MenuDir.CommonTrader,
		MenuDir.CardObtain,
		MenuDir.Card,
		MenuDir.PickupGashaIntro,
		MenuDir.Live2D,
		MenuDir.GoodsList,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	/// <summary>
	/// Nine tutorial_* scene names share this one-entry list.
	/// </summary>
	private static string[] TutorialDownloadDir = new string[1] { MenuDir.StorySystem };

	private static string[] TutorialPrologueDownloadDir = new string[1] { MenuDir.TutorialPrologue };

	/// <summary>
	/// The only list containing MenuDir.Battle; the five defeat_* scene names share it.
	/// </summary>
	private static string[] GekitaiDownloadDir = new string[11]
	{
		MenuDir.Belongings,
		MenuDir.Card,
		MenuDir.UnitCardList,
		MenuDir.SortAndFilter,
		MenuDir.VParts,
		MenuDir.Event,
		MenuDir.Gekitai,
		MenuDir.Live2D,
		MenuDir.TreasureChest,
		MenuDir.Battle,
		MenuDir.BattleMovie
	};

	private static string[] UnitQuestDir = new string[4]
	{
		MenuDir.UnitQuest,
		MenuDir.Card,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] UnitQuestPlayerDir = new string[1] { MenuDir.StorySystem };

	private static string[] DramaSceneDir = new string[2]
	{
		MenuDir.StorySystem,
		MenuDir.DramaScene
	};

	/// <summary>
	/// For "multi", Load narrows the MultiMapAtlas prefix to prefab entries, but Unload passes this
	/// array with no filter, so every entry under MultiMapAtlas is queued for release.
	/// </summary>
	private static string[] MultiDir = new string[7]
	{
		MenuDir.Card,
		MenuDir.CpOrder,
		MenuDir.Multi,
		MenuDir.MultiMapAtlas,
		MenuDir.CommonPartsPrefab,
		MenuDir.MultiMapMaterial,
		MenuDir.MultiUi
	};

	/// <summary>
	/// MultiCommonDialog lies under the MultiUi prefix, so "multi" already covers it; this list
	/// requests it without the rest of MultiUi.
	/// </summary>
	private static string[] MultiLobbyDir = new string[3]
	{
		MenuDir.Card,
		MenuDir.MultiLobby,
		MenuDir.MultiCommonDialog
	};

	private static string[] MultiFormationDir = new string[9]
	{
		MenuDir.Card,
		MenuDir.PvpFormation,
		MenuDir.MultiFormation,
		MenuDir.SortAndFilter,
		MenuDir.CoinCharge,
		MenuDir.VParts,
		MenuDir.CommonPartsPrefab,
		MenuDir.CpOrder,
		MenuDir.Live2D
	};

	/// <summary>
	/// Six guild_* scene names share this list.
	/// </summary>
	private static string[] GuildDir = new string[6]
	{
		MenuDir.Card,
		MenuDir.Chat,
		MenuDir.Guild,
		MenuDir.GuildIcon,
		MenuDir.Launcher,
		MenuDir.StatusMission
	};

	private static string[] GuildPvpDir = new string[2] { MenuDir.Card, MenuDir.PvpMenu };

	/// <summary>
	/// Download-phase mode. It is written by LoadStorageOrDownloadStart, CallbackDownload, Abort
	/// and the retry handler.
	/// </summary>
	private static AssetBundleManager.Mode m_DownloadMode;

	private static AssetBundleManager.Mode m_LoadMode;

	/// <summary>
	/// Cleared at each start. It becomes true when the start finds nothing to download or when the
	/// download callback gets no exception; an error leaves it false.
	/// </summary>
	private static bool m_DownloadSuccess;

	/// <summary>
	/// Cleared at each start. It becomes true when no load was started, and otherwise takes
	/// whatever CallbackLoad receives.
	/// </summary>
	private static bool m_LoadSuccess;

	/// <summary>
	/// Scene of the most recent Load call, replayed by the retry handler in CallbackDownload. A
	/// direct LoadAsset or LoadMenuDirectory call does not update it, so a retry after such a call
	/// replays the last scene instead.
	/// </summary>
	private static string m_RetryScene;

	private static Dictionary<string, object> m_RetryArgs;

	/// <summary>
	/// Run after the retry handler has re-issued Load.
	/// </summary>
	private static System.Action m_RetryDelegate;

	/// <summary>
	/// Run before the error dialog is requested on a download exception; a failed load does not
	/// call it.
	/// </summary>
	private static System.Action m_ErrorDelegate;

	/// <summary>
	/// True only when neither phase is running, nor the load that the download routine starts on its
	/// own for a file it has just downloaded. It is also true before anything has ever been
	/// requested.
	/// </summary>
	public static bool IsDone => m_DownloadMode == AssetBundleManager.Mode.Wait && m_LoadMode == AssetBundleManager.Mode.Wait && (AssetBundleLoad.Instance == null || !AssetBundleLoad.Instance.IsLoad);

	/// <summary>
	/// Both flags are reset to false by LoadStorageOrDownloadStart, so this reads false while work
	/// is in flight. Abort leaves the flags alone, so after an abort it keeps whatever they held.
	/// </summary>
	public static bool IsSuccess => m_DownloadSuccess && m_LoadSuccess;

	public static System.Action RetryDelegate
	{
		get
		{
			return m_RetryDelegate;
		}
		set
		{
			m_RetryDelegate = value;
		}
	}

	public static System.Action ErrorDelegate
	{
		get
		{
			return m_ErrorDelegate;
		}
		set
		{
			m_ErrorDelegate = value;
		}
	}

	/// <summary>
	/// Scene and args are stored before the switch, so even an unknown scene becomes the retry
	/// target. The result is true when a download or load was started, and false for an unknown
	/// scene or whenever LoadStorageOrDownloadStart reports that neither phase began.
	/// </summary>
	public static bool Load(string scene, Dictionary<string, object> args)
	{
		m_RetryScene = scene;
		m_RetryArgs = args;
		switch (scene)
		{
		case "title":
			return LoadMenuDirectory(args, TitleDownloadDir);
		case "login_bonus":
			return LoadMenuDirectory(args, LoginDownloadDir);
		case "my_page":
			return LoadMenuDirectory(args, MyPageDownloadDir);
		case "present_box":
			return LoadMenuDirectory(args, PresentBoxDownloadDir);
		case "mission_selection":
			return LoadMenuDirectory(args, MissionSelectionDownloadDir);
		case "team_confirmation":
			return LoadMenuDirectory(args, TeamConfirmationDownloadDir);
		case "pilot_main_menu":
			return LoadMenuDirectory(args, PilotMainMenuDownloadDir);
		case "unit_menu":
			return LoadMenuDirectory(args, UnitMainMenuDownloadDir);
		case "unit_card_list":
			return LoadMenuDirectory(args, UnitCardListDownloadDir);
		case "belongings":
			return LoadMenuDirectory(args, BelongingsDownloadDir);
		case "sell_items":
			return LoadMenuDirectory(args, SellDownloadDir);
		case "unit_reinforcement":
			return LoadMenuDirectory(args, ReinforcementDownloadDir);
		case "trader":
			return LoadMenuDirectory(args, TraderDownloadDir);
		case "manage_synthesization":
			return LoadMenuDirectory(args, SynthesizationDownloadDir);
		case "friend_list":
			return LoadMenuDirectory(args, FriendDownloadDir);
		case "gasha_menu":
			return LoadMenuDirectory(args, GashaMenuDownloadDir);
		case "goods_list":
			return LoadMenuDirectory(args, GoodsListDownloadDir);
		case "serial_code":
			return LoadMenuDirectory(args, SerialCodeDownloadDir);
		case "create_inherit_id":
			return LoadMenuDirectory(args, CreateInheritIDDownloadDir);
		case "name_change":
			return LoadMenuDirectory(args, NameChangeDownloadDir);
		case "notifications":
			return LoadMenuDirectory(args, NotificationsDownloadDir);
		case "option_list":
			return LoadMenuDirectory(args, OptionListDownloadDir);
		case "scenario_selection":
			return LoadMenuDirectory(args, ScenarioSelectionDownloadDir);
		case "system_options":
			return LoadMenuDirectory(args, SystemOptionsDownloadDir);
		case "event_detail":
			return LoadMenuDirectory(args, EventDetailDownloadDir);
		case "user_party_window":
			return LoadMenuDirectory(args, UserPartyWindowDownloadDir);
		case "pvp_formation":
			return LoadMenuDirectory(args, VSFormationDownloadDir);
		case "pvp_menu":
			return LoadMenuDirectory(args, VSMenuDownloadDir);
		case "unit_quest":
			return LoadMenuDirectory(args, UnitQuestDir);
		case "unit_quest_player":
			return LoadMenuDirectory(args, UnitQuestPlayerDir);
		case "drama_scene":
			return LoadMenuDirectory(args, DramaSceneDir);
		// The evolve menu builds its prefix list inside LoadEvolve, which also queues one single
		// prefab outside the prefix lists.
		case "evolve_menu":
			return LoadEvolve(args);
		case "domination_challenge":
			return LoadMenuDirectory(args, DominationChallengeDownloadDir);
		case "unit_trader":
			return LoadMenuDirectory(args, UnitTraderDownloadDir);
		case "card_collections":
			return LoadMenuDirectory(args, CollectionsDownloadDir);
		case "chip_trader":
		case "pilot_chip_trader":
		case "medal_trader":
			return LoadMenuDirectory(args, CommonTraderDownloadDir);
		case "tutorial_skip":
		case "tutorial_intermission":
		case "tutorial_quest_select":
		case "tutorial_gasha":
		case "tutorial_mypage":
		case "tutorial_mission":
		case "tutorial_friend_req":
		case "tutorial_operator":
		case "tutorial_open":
			return LoadMenuDirectory(args, TutorialDownloadDir);
		case "tutorial_prologue":
			return LoadMenuDirectory(args, TutorialPrologueDownloadDir);
		case "defeat_menu":
		case "defeat_team_formation":
		case "defeat_unit_select":
		case "defeat_battle":
		case "defeat_result":
			return LoadMenuDirectory(args, GekitaiDownloadDir);
		// The only case that filters by extension. Under the MultiMapAtlas prefix only entries
		// whose ext is "prefab" are queued; the other MultiDir prefixes are taken whole.
		case "multi":
		{
			Dictionary<string, List<string>> enableMatchExtensions = new Dictionary<string, List<string>>
			{
				{
					MenuDir.MultiMapAtlas,
					new List<string> { "prefab" }
				}
			};
			return LoadMenuDirectory(args, MultiDir, enableMatchExtensions);
		}
		case "multi_lobby":
			return LoadMenuDirectory(args, MultiLobbyDir);
		case "multi_formation":
			return LoadMenuDirectory(args, MultiFormationDir);
		case "guild_intro":
		case "guild_menu":
		case "guild_create":
		case "guild_create_confirmation":
		case "guild_search":
		case "guild_profile_edit":
			return LoadMenuDirectory(args, GuildDir);
		case "guild_pvp_menu":
			return LoadMenuDirectory(args, GuildPvpDir);
		// Debug scenes build one-element arrays on the spot instead of using a stored list.
		case "card_obtain_debug":
			return LoadMenuDirectory(args, new string[1] { MenuDir.CardObtain });
		case "drama_debug":
			return LoadMenuDirectory(args, new string[1] { MenuDir.StorySystem });
		// Unknown scene: nothing is queued or started, but m_RetryScene already holds the name.
		default:
			return false;
		}
	}

	/// <summary>
	/// Releases the prefix list that Load fetched for the same scene name. An unknown name does
	/// nothing, not even UnloadExec.
	/// </summary>
	public static void Unload(string scene, Dictionary<string, object> args)
	{
		switch (scene)
		{
		case "title":
			UnloadMenuDirectory(TitleDownloadDir);
			break;
		case "login_bonus":
			UnloadMenuDirectory(LoginDownloadDir);
			break;
		case "my_page":
			UnloadMenuDirectory(MyPageDownloadDir);
			break;
		case "present_box":
			UnloadMenuDirectory(PresentBoxDownloadDir);
			break;
		case "mission_selection":
			UnloadMenuDirectory(MissionSelectionDownloadDir);
			break;
		case "team_confirmation":
			UnloadMenuDirectory(TeamConfirmationDownloadDir);
			break;
		case "pilot_main_menu":
			UnloadMenuDirectory(PilotMainMenuDownloadDir);
			break;
		case "unit_menu":
			UnloadMenuDirectory(UnitMainMenuDownloadDir);
			break;
		case "unit_card_list":
			UnloadMenuDirectory(UnitCardListDownloadDir);
			break;
		case "belongings":
			UnloadMenuDirectory(BelongingsDownloadDir);
			break;
		case "sell_items":
			UnloadMenuDirectory(SellDownloadDir);
			break;
		case "unit_reinforcement":
			UnloadMenuDirectory(ReinforcementDownloadDir);
			break;
		case "trader":
			UnloadMenuDirectory(TraderDownloadDir);
			break;
		case "manage_synthesization":
			UnloadMenuDirectory(SynthesizationDownloadDir);
			break;
		case "friend_list":
			UnloadMenuDirectory(FriendDownloadDir);
			break;
		case "gasha_menu":
			UnloadMenuDirectory(GashaMenuDownloadDir);
			break;
		case "goods_list":
			UnloadMenuDirectory(GoodsListDownloadDir);
			break;
		case "serial_code":
			UnloadMenuDirectory(SerialCodeDownloadDir);
			break;
		case "create_inherit_id":
			UnloadMenuDirectory(CreateInheritIDDownloadDir);
			break;
		case "name_change":
			UnloadMenuDirectory(NameChangeDownloadDir);
			break;
		case "notifications":
			UnloadMenuDirectory(NotificationsDownloadDir);
			break;
		case "option_list":
			UnloadMenuDirectory(OptionListDownloadDir);
			break;
		case "scenario_selection":
			UnloadMenuDirectory(ScenarioSelectionDownloadDir);
			break;
		case "system_options":
			UnloadMenuDirectory(SystemOptionsDownloadDir);
			break;
		case "event_detail":
			UnloadMenuDirectory(EventDetailDownloadDir);
			break;
		case "user_party_window":
			UnloadMenuDirectory(UserPartyWindowDownloadDir);
			break;
		case "pvp_formation":
			UnloadMenuDirectory(VSFormationDownloadDir);
			break;
		case "pvp_menu":
			UnloadMenuDirectory(VSMenuDownloadDir);
			break;
		case "unit_quest":
			UnloadMenuDirectory(UnitQuestDir);
			break;
		case "unit_quest_player":
			UnloadMenuDirectory(UnitQuestPlayerDir);
			break;
		// DramaSceneDir is released under "drama_scene_end", not under the "drama_scene" name Load
		// uses, so callers must pass this name to free it.
		case "drama_scene_end":
			UnloadMenuDirectory(DramaSceneDir);
			break;
		case "evolve_menu":
			UnloadEvolve();
			break;
		case "domination_challenge":
			UnloadMenuDirectory(DominationChallengeDownloadDir);
			break;
		case "unit_trader":
			UnloadMenuDirectory(UnitTraderDownloadDir);
			break;
		case "card_collections":
			UnloadMenuDirectory(CollectionsDownloadDir);
			break;
		case "multi":
			UnloadMenuDirectory(MultiDir);
			break;
		case "multi_lobby":
			UnloadMenuDirectory(MultiLobbyDir);
			break;
		case "multi_formation":
			UnloadMenuDirectory(MultiFormationDir);
			break;
		case "chip_trader":
		case "pilot_chip_trader":
		case "medal_trader":
			UnloadMenuDirectory(CommonTraderDownloadDir);
			break;
		case "tutorial_skip":
		case "tutorial_intermission":
		case "tutorial_quest_select":
		case "tutorial_gasha":
		case "tutorial_mypage":
		case "tutorial_mission":
		case "tutorial_friend_req":
		case "tutorial_operator":
		case "tutorial_open":
			UnloadMenuDirectory(TutorialDownloadDir);
			break;
		case "tutorial_prologue":
			UnloadMenuDirectory(TutorialPrologueDownloadDir);
			break;
		case "defeat_menu":
		case "defeat_team_formation":
		case "defeat_unit_select":
		case "defeat_battle":
		case "defeat_result":
			UnloadMenuDirectory(GekitaiDownloadDir);
			break;
		case "guild_intro":
		case "guild_menu":
		case "guild_create":
		case "guild_create_confirmation":
		case "guild_search":
		case "guild_profile_edit":
			UnloadMenuDirectory(GuildDir);
			break;
		case "guild_pvp_menu":
			UnloadMenuDirectory(GuildPvpDir);
			break;
		case "card_obtain_debug":
			UnloadMenuDirectory(new string[1] { MenuDir.CardObtain });
			break;
		case "drama_debug":
			UnloadMenuDirectory(new string[1] { MenuDir.StorySystem });
			break;
		}
	}

	/// <summary>
	/// A null array returns false before anything is queued or started, while an empty array skips
	/// the queuing but still calls the start. enableMatchExtensions is keyed by the prefix as given
	/// in directoryPaths, not by the directory key it matches.
	/// </summary>
	public static bool LoadMenuDirectory(Dictionary<string, object> args, string[] directoryPaths, Dictionary<string, List<string>> enableMatchExtensions = null)
	{
		if (directoryPaths == null)
		{
			return false;
		}
		foreach (string path in directoryPaths)
		{
			LoadStorageOrDownloadDirectory(path, startMatch: true, enableMatchExtensions);
		}
		// CallbackDownload and CallbackLoad are the completion hooks; they update the static flags
		// and signal AssetBundleWaitMain.
		return LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, indicator: false);
	}

	/// <summary>
	/// Queues the release of every file under each prefix, then flushes once after all prefixes are
	/// queued rather than once per prefix. A null array skips both steps.
	/// </summary>
	public static void UnloadMenuDirectory(params string[] directoryPaths)
	{
		if (directoryPaths != null)
		{
			foreach (string path in directoryPaths)
			{
				UnloadDirectory(path, startMatch: true);
			}
			UnloadExec();
		}
	}

	/// <summary>
	/// Stops both singletons and sets both modes to Wait. It does not touch the success flags or
	/// the retry target.
	/// </summary>
	public static void Abort()
	{
		AssetBundleDownload.Instance.Abort();
		AssetBundleLoad.Instance.Abort();
		m_DownloadMode = AssetBundleManager.Mode.Wait;
		m_LoadMode = AssetBundleManager.Mode.Wait;
	}

	/// <summary>
	/// The literals equal MenuDir Live2D, UnitEvolveMenu, Card, CardObtain, UnitCardList,
	/// SortAndFilter, PickupGashaIntro, VParts, Launcher and StatusMission, but are written out.
	/// Editing those constants leaves this list unchanged, and UnloadEvolve holds an identical copy
	/// that must be kept in step.
	/// </summary>
	public static bool LoadEvolve(Dictionary<string, object> args)
	{
		string[] array = new string[10]
		{
			"Assets/Design/Live2D/Prefabs",
			"Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu",
			"Assets/Design/MenuUI/Card",
			"Assets/Design/MenuUI/MenuFlow/CardObtain",
			"Assets/Design/MenuUI/MenuFlow/Unit/UnitCardList",
			"Assets/Design/MenuUI/MenuFlow/SortAndFilter",
			"Assets/Design/MenuUI/MenuFlow/Gasha/GashaDescription",
			"Assets/Design/MenuUI/MenuFlow/Vparts",
			"Assets/Design/MenuUI/MenuFlow/Launcher/Prefab",
			"Assets/Design/MenuUI/MenuFlow/Map/StatusMission"
		};
		foreach (string directory in array)
		{
			LoadStorageOrDownloadDirectory(directory, startMatch: true);
		}
		// This prefab goes through LoadStorageOrDownloadFile by its own path, so it skips the
		// ABD.Manifest.GetDependencies expansion the directory prefixes get. The rest of the
		// SynAnimation folder is not requested.
		LoadStorageOrDownloadFile(MenuDir.SynAnimation + "/Prefab/3d_model_enhanced.prefab");
		return LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, indicator: false);
	}

	/// <summary>
	/// Mirror of LoadEvolve: it releases the same ten prefixes and the same single prefab, then
	/// flushes once.
	/// </summary>
	public static void UnloadEvolve()
	{
		string[] array = new string[10]
		{
			"Assets/Design/Live2D/Prefabs",
			"Assets/Design/MenuUI/MenuFlow/Unit/EvolveMenu",
			"Assets/Design/MenuUI/Card",
			"Assets/Design/MenuUI/MenuFlow/CardObtain",
			"Assets/Design/MenuUI/MenuFlow/Unit/UnitCardList",
			"Assets/Design/MenuUI/MenuFlow/SortAndFilter",
			"Assets/Design/MenuUI/MenuFlow/Gasha/GashaDescription",
			"Assets/Design/MenuUI/MenuFlow/Vparts",
			"Assets/Design/MenuUI/MenuFlow/Launcher/Prefab",
			"Assets/Design/MenuUI/MenuFlow/Map/StatusMission"
		};
		foreach (string directory in array)
		{
			UnloadDirectory(directory, startMatch: true);
		}
		// As on the load side, this single file is queued without dependency expansion.
		UnloadFile(MenuDir.SynAnimation + "/Prefab/3d_model_enhanced.prefab");
		UnloadExec();
	}

	/// <summary>
	/// Fetches the CoinCharge folder on its own, outside the scene lists, and reports the load
	/// result through callbackLoaded.
	/// </summary>
	public static bool LoadPurchaseAsset(System.Action<bool> callbackLoaded)
	{
		string[] directoryPaths = new string[1] { MenuDir.CoinCharge };
		return LoadAsset(directoryPaths, callbackLoaded);
	}

	public static void UnloadPurchaseAsset()
	{
		string[] directoryPaths = new string[1] { MenuDir.CoinCharge };
		UnloadAsset(directoryPaths);
	}

	/// <summary>
	/// directoryPaths must not be null, since foreach over null throws. callbackLoaded runs after
	/// CallbackLoad has updated the static flags and gets the load result only; download errors go
	/// only through CallbackDownload and its retry dialog.
	/// </summary>
	public static bool LoadAsset(string[] directoryPaths, System.Action<bool> callbackLoaded)
	{
		foreach (string path in directoryPaths)
		{
			LoadStorageOrDownloadDirectory(path, startMatch: true);
		}
		return LoadStorageOrDownloadStart(CallbackDownload, delegate(bool success)
		{
			CallbackLoad(success);
			callbackLoaded(success);
		}, indicator: false);
	}

	/// <summary>
	/// directoryPaths must not be null. Each prefix is queued with prefix matching, then one flush
	/// follows.
	/// </summary>
	public static void UnloadAsset(string[] directoryPaths)
	{
		foreach (string path in directoryPaths)
		{
			UnloadDirectory(path, startMatch: true);
		}
		UnloadExec();
	}

	protected override void OnSingletonAwake()
	{
	}

	/// <summary>
	/// Clears the retry scene and both delegates, but the mode and success flags keep their values.
	/// A retry dialog answered afterwards calls Load with a null scene, which falls to the default
	/// case and returns false.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		m_RetryScene = null;
		m_RetryDelegate = null;
		m_ErrorDelegate = null;
	}

	/// <summary>
	/// When AddDownload returns false, the entry goes straight to the load queue. When it returns
	/// true, the download side takes it and loading it afterwards is left to that side.
	/// </summary>
	private static void LoadStorageOrDownload(DownloadData data)
	{
		if (!AssetBundleDownload.Instance.AddDownload(data, true, null))
		{
			AssetBundleLoad.Instance.AddLoad(data, null, null);
		}
	}

	/// <summary>
	/// Expands the names into the path list ABD.Manifest.GetDependencies returns and queues each
	/// path as a single file. The guard skips the expansion entirely when
	/// ResourceLoader.NeedDownloadData is false.
	/// </summary>
	private static void LoadStorageOrDownloadName(IEnumerable<string> fileNames)
	{
		if (!ResourceLoader.NeedDownloadData)
		{
			return;
		}
		List<string> list = ABD.Manifest.GetDependencies(fileNames);
		list.ForEach(delegate(string path)
		{
			LoadStorageOrDownloadFile(path);
		});
	}

	/// <summary>
	/// ABD.GetDataFullPath turns the name into the DownloadData entry the queues accept. Nothing is
	/// queued when ResourceLoader.NeedDownloadData is false.
	/// </summary>
	private static void LoadStorageOrDownloadFile(string file)
	{
		if (ResourceLoader.NeedDownloadData)
		{
			LoadStorageOrDownload(ABD.GetDataFullPath(file));
		}
	}

	/// <summary>
	/// A null array is ignored. Each element is handled as its own file, with no dependency
	/// expansion.
	/// </summary>
	private static void LoadStorageOrDownloadFile(string[] files)
	{
		if (files != null)
		{
			for (int i = 0; i < files.Length; i++)
			{
				LoadStorageOrDownloadFile(files[i]);
			}
		}
	}

	/// <summary>
	/// With startMatch false, the path must equal a DirectoryDictionary key exactly and no
	/// extension filter applies. With startMatch true, every key that begins with path is
	/// collected: "Assets/Design/MenuUI/MenuFlow/Guild" takes both ".../Guild" and
	/// ".../Guild_icon". Matches are merged so GetDependencies runs once per call.
	/// </summary>
	private static void LoadStorageOrDownloadDirectory(string path, bool startMatch = false, Dictionary<string, List<string>> enableMatchExtensions = null)
	{
		if (!ResourceLoader.NeedDownloadData)
		{
			return;
		}
		if (!startMatch)
		{
			if (ABD.DirectoryDictionary.ContainsKey(path))
			{
				LoadStorageOrDownloadName(ABD.DirectoryDictionary[path].Select((DownloadData data) => data.FileName));
			}
			return;
		}
		List<DownloadData> list = new List<DownloadData>();
		foreach (string key in ABD.DirectoryDictionary.Keys)
		{
			if (key.StartsWith(path))
			{
				List<DownloadData> list2 = ABD.DirectoryDictionary[key];
				// The filter is found by the requested prefix, so one entry applies to every
				// subfolder matched under it. With MultiMapAtlas mapped to {"prefab"}, an entry
				// with any other ext is dropped, and a prefix missing from the map keeps all its
				// entries.
				if (enableMatchExtensions != null && enableMatchExtensions.Keys.Contains(path))
				{
					List<string> enableExtentions = enableMatchExtensions[path];
					// FindAll builds a new list, so the lists held in DirectoryDictionary are not
					// altered by the filtering.
					list2 = list2.FindAll((DownloadData data) => enableExtentions.Contains(data.ext));
				}
				list.AddRange(list2);
			}
		}
		// When no key matched, or the filter removed every entry, nothing is queued and
		// GetDependencies is not called.
		if (list.Count != 0)
		{
			LoadStorageOrDownloadName(list.Select((DownloadData data) => data.FileName));
		}
	}

	/// <summary>
	/// A null array is ignored. startMatch passes through unchanged, and this overload takes no
	/// extension filter.
	/// </summary>
	private static void LoadStorageOrDownloadDirectory(string[] paths, bool startMatch = false)
	{
		if (paths != null)
		{
			for (int i = 0; i < paths.Length; i++)
			{
				LoadStorageOrDownloadDirectory(paths[i], startMatch);
			}
		}
	}

	/// <summary>
	/// Works like the directory form, but takes the entries listed under a tag. The tag must be a
	/// key of ABD.TagDictionary, because it is read through the indexer with no ContainsKey test.
	/// </summary>
	private static void LoadStorageOrDownloadTag(string tag)
	{
		if (ResourceLoader.NeedDownloadData)
		{
			LoadStorageOrDownloadName(ABD.TagDictionary[tag].Select((DownloadData data) => data.FileName));
		}
	}

	/// <summary>
	/// Every caller in this class goes through this overload, which passes single as false.
	/// </summary>
	private static bool LoadStorageOrDownloadStart(System.Action<System.Exception> download, System.Action<bool> load, bool indicator)
	{
		return LoadStorageOrDownloadStart(download, load, indicator, single: false);
	}

	/// <summary>
	/// Each phase's success flag is reset to false, and its mode is raised to Loading only if its
	/// start call returns true. A false return means that phase had nothing to do, so its flag
	/// becomes true at once and its mode is left as it was. Example: nothing to download but
	/// entries to load gives DownloadSuccess true, LoadMode Loading and a result of true; if
	/// neither starts, IsSuccess is true and the result is false.
	/// </summary>
	private static bool LoadStorageOrDownloadStart(System.Action<System.Exception> download, System.Action<bool> load, bool indicator, bool single)
	{
		m_DownloadSuccess = false;
		if (AssetBundleDownload.Instance.DownloadStart(download, indicator, single))
		{
			m_DownloadMode = AssetBundleManager.Mode.Loading;
		}
		else
		{
			m_DownloadSuccess = true;
		}
		m_LoadSuccess = false;
		if (AssetBundleLoad.Instance.LoadStart(load, indicator, single))
		{
			m_LoadMode = AssetBundleManager.Mode.Loading;
		}
		else
		{
			m_LoadSuccess = true;
		}
		// Both modes are read, so a phase still Loading from an earlier request also makes this
		// true.
		return m_DownloadMode == AssetBundleManager.Mode.Loading || m_LoadMode == AssetBundleManager.Mode.Loading;
	}

	/// <summary>
	/// Only queues the entry. Every public unload path in this class follows its queuing with a
	/// call to UnloadExec.
	/// </summary>
	private static void Unload(DownloadData data)
	{
		AssetBundleData.AddUnload(data);
	}

	/// <summary>
	/// Uses the same dependency expansion as LoadStorageOrDownloadName, so the dependencies the
	/// manifest lists are queued for release along with the requested files, including ones other
	/// lists also use.
	/// </summary>
	private static void UnloadName(IEnumerable<string> fileNames)
	{
		if (!ResourceLoader.NeedDownloadData)
		{
			return;
		}
		List<string> list = ABD.Manifest.GetDependencies(fileNames);
		list.ForEach(delegate(string path)
		{
			UnloadFile(path);
		});
	}

	private static void UnloadFile(string file)
	{
		if (ResourceLoader.NeedDownloadData)
		{
			Unload(ABD.GetDataFullPath(file));
		}
	}

	private static void UnloadFile(string[] files)
	{
		if (files != null)
		{
			for (int i = 0; i < files.Length; i++)
			{
				UnloadFile(files[i]);
			}
		}
	}

	/// <summary>
	/// Prefix matching works as in LoadStorageOrDownloadDirectory but with no extension filter. A
	/// prefix therefore releases every entry under it, even where the load side filtered some out.
	/// </summary>
	private static void UnloadDirectory(string path, bool startMatch = false)
	{
		if (!ResourceLoader.NeedDownloadData)
		{
			return;
		}
		if (!startMatch)
		{
			if (ABD.DirectoryDictionary.ContainsKey(path))
			{
				UnloadName(ABD.DirectoryDictionary[path].Select((DownloadData data) => data.FileName));
			}
			return;
		}
		List<DownloadData> list = new List<DownloadData>();
		foreach (string key in ABD.DirectoryDictionary.Keys)
		{
			if (key.StartsWith(path))
			{
				list.AddRange(ABD.DirectoryDictionary[key]);
			}
		}
		// If no key matches the prefix, nothing is queued.
		if (list.Count != 0)
		{
			UnloadName(list.Select((DownloadData data) => data.FileName));
		}
	}

	private static void UnloadDirectory(string[] paths, bool startMatch = false)
	{
		if (paths != null)
		{
			for (int i = 0; i < paths.Length; i++)
			{
				UnloadDirectory(paths[i], startMatch);
			}
		}
	}

	/// <summary>
	/// Tag counterpart of UnloadDirectory, with the same requirement that the tag be a key of
	/// ABD.TagDictionary.
	/// </summary>
	private static void UnloadTag(string tag)
	{
		if (ResourceLoader.NeedDownloadData)
		{
			UnloadName(ABD.TagDictionary[tag].Select((DownloadData data) => data.FileName));
		}
	}

	/// <summary>
	/// Called once per public unload request, after all of its entries are queued.
	/// </summary>
	private static void UnloadExec()
	{
		AssetBundleData.UnloadExec(true);
	}

	/// <summary>
	/// On success, the download phase is marked done, and AssetBundleWaitMain is completed only if
	/// IsDone holds. While the load phase is still running, CallbackLoad does the completing
	/// instead, and only that path warms shaders.
	/// </summary>
	private static void CallbackDownload(System.Exception exception)
	{
		if (exception == null)
		{
			m_DownloadSuccess = true;
			m_DownloadMode = AssetBundleManager.Mode.Wait;
			if (IsDone && SingletonBase<AssetBundleWaitMain>.Instance != null)
			{
				SingletonBase<AssetBundleWaitMain>.Instance.Complete(true);
			}
			return;
		}
		// On failure the error hook runs first, and an AssetBundleDownloadException is flagged
		// with retry true before the dialog is requested. m_DownloadSuccess stays false and the
		// download mode stays Loading until the dialog's handler runs.
		if (m_ErrorDelegate != null)
		{
			m_ErrorDelegate();
		}
		if (exception is AssetBundleDownloadException exception2)
		{
			exception2.retry = true;
		}
		NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception, delegate
		{
			AssetBundleDownload.Instance.Abort();
			AssetBundleLoad.Instance.Abort();
			m_DownloadMode = AssetBundleManager.Mode.Wait;
			m_LoadMode = AssetBundleManager.Mode.Wait;
			Load(m_RetryScene, m_RetryArgs);
			if (m_RetryDelegate != null)
			{
				m_RetryDelegate();
			}
		}, null);
	}

	/// <summary>
	/// A failed load (success false) gets no dialog or retry: the flag is stored and the mode
	/// cleared. Completion is still signalled with true once IsDone holds, so callers must read
	/// IsSuccess to learn the outcome.
	/// </summary>
	private static void CallbackLoad(bool success)
	{
		m_LoadSuccess = success;
		m_LoadMode = AssetBundleManager.Mode.Wait;
		if (IsDone && SingletonBase<AssetBundleWaitMain>.Instance != null)
		{
			// Shaders are warmed only when this callback is the one that finds everything
			// finished. If the download callback is the one that sees IsDone, it completes without
			// this step.
			Shader.WarmupAllShaders();
			SingletonBase<AssetBundleWaitMain>.Instance.Complete(true);
		}
	}
}

/*
 * Turns a mission's jump-type integer into a scene transition and into a button caption.
 * ChangeScene switches on the value and either calls SceneManager.ReturnToScene directly or goes
 * through a private helper that builds a key/value parameter array for the target scene, then
 * starts BGM_M01. GetChangeSceneButtonName reads the static ChangeSceneButtonName table. Both use
 * the same int cast of Constants.MissionJumpTypeTransitionType, and the table has an entry for
 * each value the switch handles, so a non-empty caption means ChangeScene will act on that value.
 */
using System.Collections.Generic;

/// <summary>
/// ミッションの種類によって移動するシーンを切り替えます.
/// </summary>
public class MissionTypeChagneScene
{
    /// <summary>
    /// 移動するシーンを切り替えます. 切り替えたらtrueを返します.
    /// </summary>
    /// <param name="transitionType">Transition type. 遷移先ボタンの種類.</param>
    public static bool ChangeScene(int transitionType)
    {
        // The enum members are cast to int so the switch can take the raw stored value; any value
        // outside these cases reaches default and nothing else runs.
        switch (transitionType)
        {
            case (int)Constants.MissionJumpTypeTransitionType.MISSION_SELECTION:
                // Every transition in this class passes the same flags and 0.3f to ReturnToScene;
                // only the scene and the parameter array change, and direct calls like this one
                // pass null.
                SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.STORY_QUEST:
                // Story, challenge and event quests share the MissionSelection scene and differ
                // only in the tab that ChangeQuest hands over.
                ChangeQuest(MissionSelectionView.TabType.STORY);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.CHALLENGE_QUEST:
                ChangeQuest(MissionSelectionView.TabType.CHALLENGE);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.UNIT_QUEST:
                // Unit quests go straight to the UnitQuest scene with no tab parameter.
                SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuest, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.EVENT_QUEST:
                ChangeQuest(MissionSelectionView.TabType.EVENT);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.UNIT_REINFORCEMENT:
                // UNIT_REINFORCEMENT, SYNTHESIZATION and TRADER are direct calls, and in the
                // caption table they map to the remodel, enhanced and trader keys.
                SceneManager.ReturnToScene(SceneManager.SceneList.UnitReinforcement, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.SYNTHESIZATION:
                SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.TRADER:
                SceneManager.ReturnToScene(SceneManager.SceneList.Trader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.GASHA:
                SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.LIMITED_GASHA:
                // The limited, sakaba and friend tabs and the event/banner pair all reach
                // GashaMenu through ChangeGasha, which sends the INIT_COMMAND under gasha_tab.
                ChangeGasha(GashaMenuPanel.INIT_COMMAND.LIMIT);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.SAKABA_GASHA:
                ChangeGasha(GashaMenuPanel.INIT_COMMAND.SAKABA);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.FRIEND_GASHA:
                ChangeGasha(GashaMenuPanel.INIT_COMMAND.FRIEND);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.EVENT_GASHA:
            // EVENT_GASHA falls through to BANNER_GASHA, so both open the EVENT command.
            case (int)Constants.MissionJumpTypeTransitionType.BANNER_GASHA:
                ChangeGasha(GashaMenuPanel.INIT_COMMAND.EVENT);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.USER_PARTY:
                SceneManager.ReturnToScene(SceneManager.SceneList.UserPartyWindow, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.FRIEND_LIST:
                SceneManager.ReturnToScene(SceneManager.SceneList.FriendList, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.GOODS:
                // GOODS opens the Belongings scene while SHOP below opens the Goods scene; the
                // enum names and the scene names don't line up, so check both when editing.
                SceneManager.ReturnToScene(SceneManager.SceneList.Belongings, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.SHOP:
                SceneManager.ReturnToScene(SceneManager.SceneList.Goods, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.SELL:
                SceneManager.ReturnToScene(SceneManager.SceneList.Sell, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.PVP_MENU:
                SceneManager.ReturnToScene(SceneManager.SceneList.PvPMainMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.PVP_RIVAL:
                // Rival and Log open PvPMainMenu with a tab, while PVP_MENU above opens it with no
                // parameter.
                ChangeArena(PvPMenuView.TabType.Rival);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.PVP_LOG:
                ChangeArena(PvPMenuView.TabType.Log);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.PVP_DEFENCE:
                // Defence needs the player's EP data, so it goes through ChangeArenaDefence rather
                // than through ChangeArena with a tab.
                ChangeArenaDefence();
                break;
            case (int)Constants.MissionJumpTypeTransitionType.DOMINATION:
                SceneManager.ReturnToScene(SceneManager.SceneList.DominationQuest, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.EVOLVE_MENU:
                // Evolve goes through a helper only to pass back_scene.
                ChangeEvolveMenu();
                break;
            case (int)Constants.MissionJumpTypeTransitionType.UNLOCK_CHARA_LIST:
                // UNLOCK_CHARA_LIST opens the UnitTrader scene, not the Trader scene that TRADER
                // uses.
                SceneManager.ReturnToScene(SceneManager.SceneList.UnitTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.PILOT_PARTS:
                SceneManager.ReturnToScene(SceneManager.SceneList.PilotMainMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.RAID_CHIP:
                // The three chip types share the ChipTrader scene and differ only in the
                // trader_type value.
                ChangeCommonTrader(CommonTrader.TraderType.RaidChip);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.TOUHA_CHIP:
                ChangeCommonTrader(CommonTrader.TraderType.TouhaChip);
                break;
            case (int)Constants.MissionJumpTypeTransitionType.KOURIN_CHIP:
                ChangeCommonTrader(CommonTrader.TraderType.KourinChip);
                break;
            default:
                // Returns before the BGM call, so an unhandled value changes neither the scene nor
                // the music.
                return false;
        }
        // Runs after whichever transition was requested, so every handled case, direct or through
        // a helper, switches the music to BGM_M01 and returns true.
        BgmManager.StartByType(BGMType.BGM_M01);
        return true;
    }

    /// <summary>
    /// 移動するシーンに対応したボタン名を取得します.
    /// 移動先がない種類の場合はstring.Emptyを返します.
    /// </summary>
    /// <returns>移動するシーン名.</returns>
    /// <param name="transitionType">Transition type. 遷移先ボタンの種類.</param>
    public static string GetChangeSceneButtonName(int transitionType)
    {
        // A value that ChangeScene doesn't handle has no entry and gives string.Empty, which a
        // caller can test to hide the button. Several types share one caption, so a caption alone
        // doesn't identify the type. Captions were fetched with Localization.Get when the static
        // table was built, so they keep the text of that moment.
        return ChangeSceneButtonName.ContainsKey(transitionType) ?
            ChangeSceneButtonName[transitionType] :
            string.Empty;
    }

    /// <summary>
    /// ガシャシーンに移動する
    /// </summary>
    private static void ChangeGasha(GashaMenuPanel.INIT_COMMAND tabType)
    {
        // Builds a one-entry array; the key string is all that ties this value to the code reading
        // it in GashaMenu, so the spelling must stay in step with that reader.
        var param = new KeyValuePair<string, object>[]
        {
            new KeyValuePair<string, object>("gasha_tab", tabType)
        };

        // GashaMenu is also reached directly from the GASHA case with null, so that scene gets
        // either no parameters or just gasha_tab.
        SceneManager.ReturnToScene(SceneManager.SceneList.GashaMenu, SceneManager.Type.Object
                                   , true, 0.3f, true, true, false, true
                                   , param);
    }

    /// <summary>
    /// クエストに移動する
    /// </summary>
    /// <param name="tabType">Tab type.</param>
    private static void ChangeQuest(MissionSelectionView.TabType tabType)
    {
        // The array is built before the branch, but only the MissionSelection path passes it on.
        var param = new KeyValuePair<string, object>[]
        {
            new KeyValuePair<string, object>("tab_type", tabType)
        };

        // ユニットクエストの場合は別のシーン
        if (tabType == MissionSelectionView.TabType.CHARACTER)
        {
            // CHARACTER goes to UnitQuest with null, so the tab array is dropped on this path.
            SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuest, SceneManager.Type.Object
                                       , true, 0.3f, true, true, false, true, null);
        }
        else
        {
            // Story, challenge and event reach this call with their tab in the array.
            SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection, SceneManager.Type.Object
                                       , true, 0.3f, true, true, false, true
                                       , param);
        }
    }

    /// <summary>
    /// アリーナに移動する
    /// </summary>
    /// <param name="tabType">Tab type.</param>
    private static void ChangeArena(PvPMenuView.TabType tabType)
    {
        // Uses the same tab_type key as ChangeQuest, but the value is a PvPMenuView.TabType rather
        // than a MissionSelectionView.TabType.
        var param = new KeyValuePair<string, object>[]
        {
            new KeyValuePair<string, object>("tab_type", tabType)
        };
        SceneManager.ReturnToScene(SceneManager.SceneList.PvPMainMenu, SceneManager.Type.Object
                                   , true, 0.3f, true, true, false, true
                                   , param);
    }

    /// <summary>
    /// アリーナのディフェンスメンバー選択に移動する
    /// </summary>
    private static void ChangeArenaDefence()
    {
        // Reads the player's current EP, maximum EP, recovery times and TimeManager.CurrentTime at
        // the moment of the call and boxes them. MaxEpTime is cast to long first so that the boxed
        // value is a long.
        var param = new KeyValuePair<string, object>[]
        {
            new KeyValuePair<string, object>("type", 2),
            new KeyValuePair<string, object>("user_id", -1),
            new KeyValuePair<string, object>("enemy_name", string.Empty),
            new KeyValuePair<string, object>("is_revenge", false),
            new KeyValuePair<string, object>("ep", UserInfo.Inst.CurrentEp),
            new KeyValuePair<string, object>("ep_max", UserInfo.Inst.MaxEp),
            new KeyValuePair<string, object>("nxt_ep_time", UserInfo.Inst.NextEpTime),
            new KeyValuePair<string, object>("max_ep_time", (long)UserInfo.Inst.MaxEpTime),
            new KeyValuePair<string, object>("send_time", TimeManager.CurrentTime)
        };
        // PvpFormation is reached from ChangeScene only through this helper.
        SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation, SceneManager.Type.Object
                                   , true, 0.3f, true, true, false, true
                                   , param);
    }

    /// <summary>
    /// エボルブの説明と実行に移動する
    /// </summary>
    private static void ChangeEvolveMenu()
    {
        // back_scene set to true is the only data that EvolveMenu receives from here.
        var param = new KeyValuePair<string, object>[]
        {
            new KeyValuePair<string, object>("back_scene", true)
        };
        SceneManager.ReturnToScene(SceneManager.SceneList.EvolveMenu, SceneManager.Type.Object
                                   , true, 0.3f, true, true, false, true
                                   , param);
    }

    /// <summary>
    /// リングチェンジガシャシーンに移動する
    /// </summary>
    private static void ChangeCommonTrader(CommonTrader.TraderType tabType)
    {
        // Passes the chip trader type under trader_type, so one ChipTrader scene serves the raid,
        // touha and kourin cases from ChangeScene.
        var param = new KeyValuePair<string, object>[]
        {
            new KeyValuePair<string, object>("trader_type", tabType)
        };

        SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object
                                   , true, 0.3f, true, true, false, true
                                   , param);
    }

    /// <summary>
    /// 遷移先ボタンの種類から名前を取得するディクショナリです.
    /// </summary>
    private static readonly Dictionary<int, string> ChangeSceneButtonName = new Dictionary<int, string>()
    {
        { (int)Constants.MissionJumpTypeTransitionType.MISSION_SELECTION, Localization.Get("MISSION_STATUS_DETIAL_BUTTON_QUEST") },
        { (int)Constants.MissionJumpTypeTransitionType.STORY_QUEST,    Localization.Get("MISSION_STATUS_DETIAL_BUTTON_QUEST") },
        { (int)Constants.MissionJumpTypeTransitionType.EVENT_QUEST,    Localization.Get("MISSION_STATUS_DETIAL_BUTTON_QUEST") },
        { (int)Constants.MissionJumpTypeTransitionType.CHALLENGE_QUEST,Localization.Get("MISSION_STATUS_DETIAL_BUTTON_QUEST") },
        { (int)Constants.MissionJumpTypeTransitionType.UNIT_QUEST,     Localization.Get("MISSION_STATUS_DETIAL_BUTTON_QUEST") },
        { (int)Constants.MissionJumpTypeTransitionType.GASHA,          Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA") },
        { (int)Constants.MissionJumpTypeTransitionType.LIMITED_GASHA,  Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA") },
        { (int)Constants.MissionJumpTypeTransitionType.SAKABA_GASHA,   Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA") },
        { (int)Constants.MissionJumpTypeTransitionType.FRIEND_GASHA,   Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA") },
        { (int)Constants.MissionJumpTypeTransitionType.BANNER_GASHA,   Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA") },
        { (int)Constants.MissionJumpTypeTransitionType.EVENT_GASHA,   Localization.Get("MISSION_STATUS_DETIAL_BUTTON_GASHA") },
        { (int)Constants.MissionJumpTypeTransitionType.USER_PARTY,     Localization.Get("MISSION_STATUS_DETIAL_BUTTON_TEAM") },
        { (int)Constants.MissionJumpTypeTransitionType.FRIEND_LIST,    Localization.Get("MISSION_STATUS_DETIAL_BUTTON_FRIEND") },
        { (int)Constants.MissionJumpTypeTransitionType.GOODS,          Localization.Get("MISSION_STATUS_DETIAL_BUTTON_BELONGINGS") },
        { (int)Constants.MissionJumpTypeTransitionType.SHOP,           Localization.Get("MISSION_STATUS_DETIAL_BUTTON_SHOP") },
        { (int)Constants.MissionJumpTypeTransitionType.SELL,           Localization.Get("MISSION_STATUS_DETIAL_BUTTON_SELL") },
        { (int)Constants.MissionJumpTypeTransitionType.UNIT_REINFORCEMENT, Localization.Get("MISSION_STATUS_DETIAL_BUTTON_REMODEL") },
        { (int)Constants.MissionJumpTypeTransitionType.SYNTHESIZATION, Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ENHANCED") },
        { (int)Constants.MissionJumpTypeTransitionType.TRADER,         Localization.Get("MISSION_STATUS_DETIAL_BUTTON_TORADER") },
        { (int)Constants.MissionJumpTypeTransitionType.PILOT_PARTS,    Localization.Get("MISSION_STATUS_DETIAL_BUTTON_PILOT_PARTS") },
        { (int)Constants.MissionJumpTypeTransitionType.PVP_MENU,       Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA") },
        { (int)Constants.MissionJumpTypeTransitionType.PVP_RIVAL,      Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA") },
        { (int)Constants.MissionJumpTypeTransitionType.PVP_LOG,        Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA") },
        { (int)Constants.MissionJumpTypeTransitionType.PVP_DEFENCE,    Localization.Get("MISSION_STATUS_DETIAL_BUTTON_ARENA_DEFENCE") },
        { (int)Constants.MissionJumpTypeTransitionType.DOMINATION,     Localization.Get("MISSION_STATUS_DETIAL_BUTTON_SEIHA") },
        { (int)Constants.MissionJumpTypeTransitionType.EVOLVE_MENU,    Localization.Get("MISSION_STATUS_DETIAL_BUTTON_EVOLVE")},
        { (int)Constants.MissionJumpTypeTransitionType.UNLOCK_CHARA_LIST, Localization.Get("MISSION_STATUS_DETIAL_BUTTON_TRADER")},
        { (int)Constants.MissionJumpTypeTransitionType.RAID_CHIP, Localization.Get("MISSION_STATUS_DETAIL_BUTTON_RING_CHANGE_RAID")},
        { (int)Constants.MissionJumpTypeTransitionType.TOUHA_CHIP, Localization.Get("MISSION_STATUS_DETAIL_BUTTON_RING_CHANGE_TOUHA")},
        { (int)Constants.MissionJumpTypeTransitionType.KOURIN_CHIP, Localization.Get("MISSION_STATUS_DETAIL_BUTTON_RING_CHANGE_KOURIN")}
    };
}

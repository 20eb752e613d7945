/*
 * Tracks which event music, if any, is active and picks the background music to start on each
 * scene change. It also scales battle sound-effect volumes down in battle scenes when the player's
 * turn-down option is on. SetRaidEventBGM or SetTouhaEventBGM records an event track in shared
 * static fields. StartOnSceneChange keeps playing that track through the mission, team and battle
 * scenes, and clears it as soon as any other scene is entered.
 */
using System;

public class EventBGM
{
	public enum EventType
	{
		NONE,
		RAID,
		TOUHA
	}

	/// <summary>
	/// Multiplier applied only to the sound effects in CoefficientApplyList; 0.15 leaves them at
	/// 15% of their normal level.
	/// </summary>
	public static float CoefficientBattleSE_BattleCommonSe = 0.15f;

	/// <summary>
	/// Multiplier for the attack, move and skill battle categories set by UpdateCurrentBattleSE.
	/// </summary>
	public static float CoefficientBattleSE_BattleCategory = 0.8f;

	/// <summary>
	/// Membership list checked by GetCurrentCoe_BattleCommonSe(SEBattleDef); sound effects not
	/// listed always get 1.
	/// </summary>
	private static Battle.Sound.SEBattleDef[] CoefficientApplyList = new Battle.Sound.SEBattleDef[]
	{
		Battle.Sound.SEBattleDef.AVOID,
		Battle.Sound.SEBattleDef.BUFF_SKILL,
		Battle.Sound.SEBattleDef.DEBUFF_SKILL,
		Battle.Sound.SEBattleDef.EXP_COUNT_UP,
		Battle.Sound.SEBattleDef.GOLD_COUNT_UP,
		Battle.Sound.SEBattleDef.GUARD,
		Battle.Sound.SEBattleDef.HEAL_SKILL,
		Battle.Sound.SEBattleDef.DISPLAY_CONTAINER,
		Battle.Sound.SEBattleDef.DROP_CONTAINER,
		Battle.Sound.SEBattleDef.DROP_MANA,
		Battle.Sound.SEBattleDef.MOVE_CONTAINER_1,
		Battle.Sound.SEBattleDef.MOVE_CONTAINER_2,
		Battle.Sound.SEBattleDef.MOVE_MANA_1,
		Battle.Sound.SEBattleDef.MOVE_MANA_2,
		Battle.Sound.SEBattleDef.NOTIFY_MIND,
		Battle.Sound.SEBattleDef.NOTIFY_SKILL,
		Battle.Sound.SEBattleDef.SELECT_TARGET,
		Battle.Sound.SEBattleDef.SELECT_UNIT,
		Battle.Sound.SEBattleDef.SHADOW_CLONING,
		Battle.Sound.SEBattleDef.SHIP_HANGER,
		Battle.Sound.SEBattleDef.UNIT_EXPLOSION
	};

	public static EventBGM.EventType eventType;

	public static BGMType bgmType;

	/// <summary>
	/// Holds the raid boss ID from SetRaidEventBGM; SetTouhaEventBGM leaves it unchanged, and
	/// ClearEventBGM resets it to 0.
	/// </summary>
	public static long uniqData;

	/// <summary>
	/// Returns 1 unless the turn-down option is on and the current scene is one of the three
	/// battle-flow scenes.
	/// </summary>
	private static float GetCurrentCoe_BattleCommonSe()
	{
		if (OptionContext.isTurnDownBattleSE)
		{
			switch (SceneManager.CurrentScene.name)
			{
			case "battle_download":
			case "work_battle":
			case "return_menu":
				return EventBGM.CoefficientBattleSE_BattleCommonSe;
			}
		}
		return 1f;
	}

	private static float GetCurrentCoe_BattleCategory()
	{
		if (OptionContext.isTurnDownBattleSE)
		{
			switch (SceneManager.CurrentScene.name)
			{
			case "battle_download":
			case "work_battle":
			case "return_menu":
				return EventBGM.CoefficientBattleSE_BattleCategory;
			}
		}
		return 1f;
	}

	public static float GetCurrentCoe_BattleCommonSe(Battle.Sound.SEBattleDef battleSE)
	{
		// Linear search of the list for the requested sound effect.
		if (Array.Exists<Battle.Sound.SEBattleDef>(EventBGM.CoefficientApplyList, (Battle.Sound.SEBattleDef a) => a == battleSE))
		{
			return EventBGM.GetCurrentCoe_BattleCommonSe();
		}
		return 1f;
	}

	public static void UpdateCurrentBattleSE()
	{
		float num = EventBGM.GetCurrentCoe_BattleCategory();
		// Each category volume is the coefficient times the option value over VOLUME_MAX; for
		// example, 0.8 with a slider of 50 out of 100 gives 0.4.
		CriAtomWrapper.SetBTL_ATKVolume(num * OptionContext.volumeBTL_ATTACK / OptionContext.VOLUME_MAX);
		CriAtomWrapper.SetBTL_MOVVolume(num * OptionContext.volumeBTL_MOVE / OptionContext.VOLUME_MAX);
		CriAtomWrapper.SetBTL_SKLVolume(num * OptionContext.volumeBTL_SKILL / OptionContext.VOLUME_MAX);
	}

	public static void ClearEventBGM()
	{
		EventBGM.eventType = EventBGM.EventType.NONE;
		EventBGM.bgmType = BGMType.BGM_M01;
		EventBGM.uniqData = 0L;
	}

	public static void SetRaidEventBGM(BGMType type, long raidBossUniqID)
	{
		EventBGM.eventType = EventBGM.EventType.RAID;
		EventBGM.bgmType = type;
		EventBGM.uniqData = raidBossUniqID;
	}

	/// <summary>
	/// Does not touch uniqData, so a raid ID set earlier stays in place.
	/// </summary>
	public static void SetTouhaEventBGM(BGMType type)
	{
		EventBGM.eventType = EventBGM.EventType.TOUHA;
		EventBGM.bgmType = type;
	}

	public static void PlaySetEventBGM()
	{
		// Does nothing when no event is set, so the current music keeps playing.
		if (EventBGM.eventType != EventBGM.EventType.NONE)
		{
			BgmManager.StartByType(EventBGM.bgmType);
		}
	}

	public static void StartOnSceneChange(string sceneName)
	{
		// Scene names not listed below, such as team_confirmation, fall back to BGM_M01.
		BGMType nexttype = BGMType.BGM_M01;
		switch (sceneName)
		{
		case "title":
			nexttype = BGMType.BGM_T01;
			break;
		case "my_page":
		case "gasha_menu":
			nexttype = BGMType.BGM_M01;
			break;
		case "mission_selection":
			nexttype = BGMType.BGM_M01;
			break;
		case "pvp_menu":
		case "pvp_formation":
			nexttype = BGMType.BGM_A01;
			break;
		case "domination_challenge":
			nexttype = BGMType.BGM_C01;
			break;
		}
		// An active event overrides the first choice only in the listed scenes. For example, with
		// a raid set, work_battle plays the raid track, while my_page clears the event and plays
		// BGM_M01.
		if (EventBGM.eventType == EventBGM.EventType.RAID || EventBGM.eventType == EventBGM.EventType.TOUHA)
		{
			switch (sceneName)
			{
			case "mission_selection":
			case "team_confirmation":
			case "battle_download":
			case "work_battle":
			case "return_menu":
				nexttype = EventBGM.bgmType;
				break;
			default:
				EventBGM.ClearEventBGM();
				break;
			}
		}
		// Always restarts the music, even when the chosen type matches what is already playing.
		BgmManager.StartByType(nexttype);
	}
}

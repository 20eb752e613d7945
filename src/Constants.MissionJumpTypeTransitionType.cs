/// <summary>
/// Shared constants of the game.
/// </summary>
public partial class Constants
{
	/// <summary>
	/// Where a mission's jump button leads (MissionTypeChagneScene; VsDataManager.changeSceneIndex,
	/// where 0 means no jump). The code fixes no numbers; they start at 1 and follow the order of
	/// MissionTypeChagneScene.ChangeSceneButtonName.
	/// </summary>
	public enum MissionJumpTypeTransitionType
	{
		MISSION_SELECTION = 1,
		STORY_QUEST = 2,
		EVENT_QUEST = 3,
		CHALLENGE_QUEST = 4,
		UNIT_QUEST = 5,
		GASHA = 6,
		LIMITED_GASHA = 7,
		SAKABA_GASHA = 8,
		FRIEND_GASHA = 9,
		BANNER_GASHA = 10,
		EVENT_GASHA = 11,
		USER_PARTY = 12,
		FRIEND_LIST = 13,
		GOODS = 14,
		SHOP = 15,
		SELL = 16,
		UNIT_REINFORCEMENT = 17,
		SYNTHESIZATION = 18,
		TRADER = 19,
		PILOT_PARTS = 20,
		PVP_MENU = 21,
		PVP_RIVAL = 22,
		PVP_LOG = 23,
		PVP_DEFENCE = 24,
		DOMINATION = 25,
		EVOLVE_MENU = 26,
		UNLOCK_CHARA_LIST = 27,
		RAID_CHIP = 28,
		TOUHA_CHIP = 29,
		KOURIN_CHIP = 30,
	}
}

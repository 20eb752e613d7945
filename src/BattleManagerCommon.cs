using UnityEngine;

/// <summary>
/// Common base of the quest battle's BattleManager and the PvP battle's PVPBattleManager.
/// </summary>
public partial class BattleManagerCommon : MonoBehaviour
{
	/// <summary>
	/// Frame time of the battle. A counter time (isCounterTime) stands still while a skill cut-in
	/// pauses the battle, except for the characters of the cut-in; other time always runs. Both
	/// follow Time.deltaTime, so they are 0 while the game is paused (time scale 0).
	/// </summary>
	public static float GetDeltaTime(bool isCounterTime = false, CharaBehavior chara = null)
	{
		if (isCounterTime)
		{
			PVPBattleManager pvp = PVPBattleManager.Inst;
			if (pvp != null && pvp.enabled && pvp.SkillPause && !pvp.IsCutinChara(chara))
			{
				return 0f;
			}
			BattleManager battle = BattleManager.Get();
			if (battle != null && battle.enabled && battle.IsSkillPause && !BattleManager.IsCutinChara(chara))
			{
				return 0f;
			}
		}
		return Time.deltaTime;
	}
}

using System;
using UnityEngine;

/// <summary>
/// バトルスキップ結果: plays the skip effect (BattleSkipEffect), then shows the boxes dropped by the
/// skipped battles in the item result window (BattleSkipItemResult), as the battle result shows its
/// item list. With no drops the window is left out. Both panels sit in one group that is cleared
/// when the result is closed. The prefab names, beside BattleSkipWin's, are taken from the classes.
/// </summary>
public static class BattleSkipResultManager
{
	private const string Group = "battle_skip_result";
	private const string EffectPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/Window/BattleSkip/panel_skip_effect.prefab";
	private const string ResultPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/Window/BattleSkip/panel_skip_result.prefab";

	public static void Open(int questID, SSvUnit[] units, GameQuestSkipResultResponse res, int passCount, MissionSelectionDataInfo.ShowQuestListInfo[] questInfos, bool isVs)
	{
		var effect = UIManager.InstantiatePanel(EffectPrefabPath, Group).GetComponent<BattleSkipEffect>();
		effect.Play(() =>
		{
			if (res.drop == null || res.drop.Length == 0)
			{
				UIManager.ClearGroup(Group);
				return;
			}
			var result = UIManager.InstantiateDialog(ResultPrefabPath, Group).GetComponent<BattleSkipItemResult>();
			result.Setup(questID, res.drop, res.touha_fever_now, res.touha_ability_up_flg == 1, res.raid_ability_up_flg == 1, res.kourin_ability_up_flg == 1,
				() => UIManager.ClearGroup(Group));
		});
	}
}

using System;
using UnityEngine;

/// <summary>
/// 個別パーティ解禁: the window listing the units of a quest's specific lineup. Open asks the
/// server for the quest's special ability list (GameQuestSpecialAbilityList: a unit id and the
/// ability it has in this quest) and shows one SpecificLineupItemContainer per unit, with the
/// unit's stats at its maximum as the gasha lineup (GashaLineUp) shows them.
/// </summary>
public class SpecificLineupWindow : MonoBehaviour
{
	private const string Group = "specific_lineup_window";
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/SpecificList/Prefab/panel_specific_lineup_window.prefab";

	[SerializeField]
	private WindowBase winBase = null;

	[SerializeField]
	private NGUIScrollPanel scrollPanel = null;

	private SSvSpecialAbility[] lineup;
	private Action onCloseAction;

	/// <summary>
	/// On a failed request no window opens and onCloseAction runs at once.
	/// </summary>
	public static void Open(int questId, Action onCloseAction)
	{
		SystemFunction.ShowIndicator(true, true);
		new LineupConnect().Request(GameQuestSpecialAbilityListRequest.Create(questId), (bool success, ServerWebResponse res) =>
		{
			SystemFunction.ShowIndicator(false, true);
			GameQuestSpecialAbilityListResponse response = success ? res as GameQuestSpecialAbilityListResponse : null;
			if (response == null)
			{
				if (onCloseAction != null) onCloseAction();
				return;
			}
			var view = UIManager.InstantiatePanel(PrefabPath, Group);
			view.GetComponent<SpecificLineupWindow>().Init(response.list ?? new SSvSpecialAbility[0], onCloseAction);
		});
	}

	private void Init(SSvSpecialAbility[] lineup, Action onCloseAction)
	{
		this.lineup = lineup;
		this.onCloseAction = onCloseAction;

		scrollPanel.ReplaceDelegate = (int prev, int next, GameObject obj) =>
		{
			SpecificLineupItemContainer c = obj.GetComponent<SpecificLineupItemContainer>();
			SSvUnitBaseData data = DataContext.GetUnitBaseData(this.lineup[next].id);
			if (c == null || data == null) return;

			SSvUnit unit = new SSvUnit(){ bid = data.id };
			unit = unit.GetMaxStatus();
			StructDefExtentions.BasicParam bsParam = unit.GetBasicParam(true, true, true, true);
			int skl_id = this.lineup[next].skill_id;
			c.Init(data.id,
			       0,
			       data.m_name,
			       bsParam.GetTotalPower(),
			       bsParam.Hp, bsParam.Atk, bsParam.Def, bsParam.Agi,
			       true,
			       skl_id,
			       DataContext.GetAbilityUnlockLv(data.id, skl_id),
			       data.grow_type == 2,
			       !string.IsNullOrEmpty(data.live2d),
			       data.voice == 1,
			       false,
			       false);
		};

		winBase.ClosedDelegate = (WindowBase win) => { UIManager.ClearGroup(Group); };
		winBase.Open();
		scrollPanel.ClearItem();
		scrollPanel.StartLoad(this.lineup.Length);
	}

	private void OnDestroy()
	{
		if (onCloseAction != null)
		{
			onCloseAction();
		}
	}

	private class LineupConnect : ConnectBase
	{
	}
}

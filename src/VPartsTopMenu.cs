using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unit card (arena): the V parts preset menu (兵装プリセット) of one unit. Its button opens the
/// window that picks a whole V parts set (RelyVpartsExtractWin) for the unit's current parts;
/// when a set has been fitted, ChangeUnitInfo gets the unit the server returned. Going to the
/// trader from there opens the trader on its V parts page.
/// </summary>
public class VPartsTopMenu : MonoBehaviour
{
	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_top_menu.prefab";
	private const string Group = "panel_vparts_top_menu";

	[SerializeField]
	private WindowBase winBase;
	[SerializeField]
	private UIEventListener extractEvent;

	public Action<SSvUnit> ChangeUnitInfo;

	private SSvUnit unit;

	public static VPartsTopMenu Open(SSvUnit unit)
	{
		VPartsTopMenu ins = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<VPartsTopMenu>();
		ins.Init(unit);
		ins.winBase.Open(SECommonDef.NONE);
		return ins;
	}

	private void Init(SSvUnit unit)
	{
		this.unit = unit;

		winBase.ClosedDelegate = (win) =>
		{
			UIManager.ClearGroup(Group);
		};

		extractEvent.onClick = (go) =>
		{
			RelyVpartsExtractWin.Open(this.unit, this.unit.v_list, (newUnit) =>
			{
				if (newUnit != null)
				{
					this.unit = newUnit;
				}
				if (ChangeUnitInfo != null)
				{
					ChangeUnitInfo(newUnit);
				}
			}, () =>
			{
				UIManager.ClearGroup(Group);
				SceneManager.ReturnToScene(SceneManager.SceneList.Trader, SceneManager.Type.Object, true, args: new KeyValuePair<string, object>("vparts_start", true));
			});
		};
	}
}

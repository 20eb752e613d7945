using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unit card (arena): window listing the owned V parts of one kind (equip) to fit to a unit.
/// Tapping a row fits that part through UnitSetArenaPartsExec and reports the fitted part and the
/// unit the server returns; the window then closes. Built like CardSelectPartsListWin.
/// </summary>
public class CardSelectVPartsListWin : SingletonBase<CardSelectVPartsListWin>
{
	private const string Group = "card_select_vparts_list_win";
	private const string WinPrefabPath = "Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/Window/panel_select_vparts_list_win.prefab";

	[SerializeField] WindowBase winBase;
	[SerializeField] List<UIEventListener> rowButtons;
	[SerializeField] List<UILabel> rowNames;
	[SerializeField] List<UILabel> rowLvs;

	private SetVPartsConnect connecter = new SetVPartsConnect();

	/// <summary>
	/// Opens the list of the V parts of kind equip that are not the unit's current one (current).
	/// </summary>
	public static CardSelectVPartsListWin Open(long unitUid, int unitBid, int equip, SSvCardArenaParts current, Action<SSvInventoryArenaParts, SSvUnit> onChanged)
	{
		GameObject obj = UIManager.InstantiatePanel(WinPrefabPath, Group);
		CardSelectVPartsListWin win = obj.GetComponent<CardSelectVPartsListWin>();
		win.Init(unitUid, equip, current, onChanged);
		return win;
	}

	private void Init(long unitUid, int equip, SSvCardArenaParts current, Action<SSvInventoryArenaParts, SSvUnit> onChanged)
	{
		winBase.ClosedDelegate = delegate(WindowBase wb)
		{
			UIManager.ClearGroup(Group);
		};

		List<SSvInventoryArenaParts> list = new List<SSvInventoryArenaParts>();
		if (UserInfo.Inst.VPartsList != null)
		{
			list = UserInfo.Inst.VPartsList.FindAll(p => p.equip == equip && (current == null || p.uniq_id != current.uid));
		}

		for (int i = 0; i < rowButtons.Count; i++)
		{
			bool active = i < list.Count;
			rowButtons[i].gameObject.SetActive(active);
			if (!active)
			{
				continue;
			}
			SSvInventoryArenaParts parts = list[i];
			if (i < rowNames.Count)
			{
				rowNames[i].text = parts.name;
			}
			if (i < rowLvs.Count)
			{
				rowLvs[i].text = parts.lv.ToString();
			}
			rowButtons[i].onClick = delegate(GameObject go)
			{
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
				winBase.Locked = true;
				connecter.SetVParts(unitUid, parts.uniq_id, equip, delegate(bool success, SSvUnit unit)
				{
					winBase.Locked = false;
					if (success && onChanged != null)
					{
						onChanged(parts, unit);
					}
					winBase.Close();
				});
			};
		}

		winBase.Open();
	}

	public class SetVPartsConnect : ConnectBase
	{
		/// <summary>
		/// Fits the V part to the unit in the slot of its kind; dlg gets the success flag and the
		/// unit the server returns (null on failure).
		/// </summary>
		public bool SetVParts(long unitUid, long partsUid, int equip, Action<bool, SSvUnit> dlg)
		{
			ServerWebRequestFunctions f = GameUnitSetArenaPartsExecRequest.Create(unitUid, partsUid, equip, equip);
			return Request(f, delegate(bool success, ServerWebResponse res)
			{
				GameUnitSetArenaPartsExecResponse response = res as GameUnitSetArenaPartsExecResponse;
				if (dlg != null)
				{
					dlg(success, success && response != null ? response.unit : null);
				}
			}, true);
		}
	}
}

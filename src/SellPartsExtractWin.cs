/*
 * Lets the player pick a cost filter and part categories for selling parts in bulk, then passes
 * the matching sellable parts to a callback. Open creates the panel, stores the optional source
 * list and calls Init, which sets the toggles' starting states and attaches their handlers. The
 * cost toggles write currentCostExtractType and the category toggles write categoryExtractInfo.
 * When the player confirms, ConfirmAction runs three filters in a fixed order: cost, then
 * category, then lock and attachment state. The surviving parts go to onFinished.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SellPartsExtractWin : SellExtractWinCommon
{
	#region ENUM
	/// <summary>
	/// Each value doubles as an index into costTypeToggle. COST_1 to COST_4 keep parts whose base
	/// data slot equals 1 to 4, and ALL keeps any slot from 1 to 4.
	/// </summary>
	public enum CostExtractType
	{
		COST_1 = 0,
		COST_2,
		COST_3,
		COST_4,
		ALL,
	}

	/// <summary>
	/// Each value indexes categoryTypeToggle and maps to one GameDef parts type in
	/// GetCategoryExtractList.
	/// </summary>
	public enum CategoryExtractType
	{
		HP = 0,
		ATK,
		DEF,
		AGI,
		SPECIAL,
	}
	#endregion

	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/SellItems/prefab/panel_batch_sel_enforce.prefab";

	[SerializeField]
	private UIToggle[] costTypeToggle;

	[SerializeField]
	private UIToggle[] categoryTypeToggle;

	private Action<List<SSvInventoryParts>> onFinished;

	private List<SSvInventoryParts> unitList;

	/// <summary>
	/// This field changes only when a cost toggle turns on, so it always holds the most recently
	/// checked cost option.
	/// </summary>
	private CostExtractType currentCostExtractType = CostExtractType.ALL;

	/// <summary>
	/// Only the category toggle handlers write this map, and GetCategoryExtractList reads only its
	/// entries, so a category with no entry counts as unchecked.
	/// </summary>
	private Dictionary<CategoryExtractType, bool> categoryExtractInfo = new Dictionary<CategoryExtractType, bool>();


	/// <summary>
	/// With a null list, ConfirmAction filters the player's full parts list.
	/// </summary>
	public static void Open(Action<List<SSvInventoryParts>> onFinished, List<SSvInventoryParts> list = null)
	{
		SellPartsExtractWin win = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<SellPartsExtractWin>();
		win.unitList = list;
		win.Init(onFinished);
		win.winBase.Open(SECommonDef.NONE, true);
	}

	private void Init(Action<List<SSvInventoryParts>> onFinished)
	{
		this.onFinished = onFinished;
		ToggleSetup();
		// An explicit source list switches the panel's text to a different localization key.
		if (unitList != null)
		{
			ReplaceLocalization("SELL_PARTS_EXTRACT_DETAIL", "PRESENTBOX_SELL_PARTS_EXTRACT_DETAIL");
		}
	}

	private void ToggleSetup()
	{
		// The toggles are indexed by enum value, so each array needs at least five entries in enum
		// order. This loop leaves only the ALL cost toggle checked.
		foreach (CostExtractType costType in Enum.GetValues(typeof(CostExtractType)))
		{
			costTypeToggle[(int)costType].value = costType == currentCostExtractType;
		}
		foreach (CategoryExtractType categoryType in Enum.GetValues(typeof(CategoryExtractType)))
		{
			categoryTypeToggle[(int)categoryType].value = false;
		}
		// Each cost handler records its type only when its toggle turns on. Unchecking a toggle
		// leaves the previous choice in place.
		EventDelegate.Add(costTypeToggle[0].onChange, delegate
		{
			CostExtractType costExtractType = CostExtractType.COST_1;
			if (costTypeToggle[(int)costExtractType].value)
			{
				currentCostExtractType = costExtractType;
			}
		});
		EventDelegate.Add(costTypeToggle[1].onChange, delegate
		{
			CostExtractType costExtractType2 = CostExtractType.COST_2;
			if (costTypeToggle[(int)costExtractType2].value)
			{
				currentCostExtractType = costExtractType2;
			}
		});
		EventDelegate.Add(costTypeToggle[2].onChange, delegate
		{
			CostExtractType costExtractType3 = CostExtractType.COST_3;
			if (costTypeToggle[(int)costExtractType3].value)
			{
				currentCostExtractType = costExtractType3;
			}
		});
		EventDelegate.Add(costTypeToggle[3].onChange, delegate
		{
			CostExtractType costExtractType4 = CostExtractType.COST_4;
			if (costTypeToggle[(int)costExtractType4].value)
			{
				currentCostExtractType = costExtractType4;
			}
		});
		EventDelegate.Add(costTypeToggle[4].onChange, delegate
		{
			CostExtractType costExtractType5 = CostExtractType.ALL;
			if (costTypeToggle[(int)costExtractType5].value)
			{
				currentCostExtractType = costExtractType5;
			}
		});
		// DEF and AGI start checked, but these assignments come before the category handlers are
		// attached. categoryExtractInfo is therefore written only when these toggles raise
		// onChange with the handlers attached.
		categoryTypeToggle[2].value = true;
		categoryTypeToggle[3].value = true;
		// Each category handler stores its toggle's current state, whether on or off, under its
		// category.
		EventDelegate.Add(categoryTypeToggle[0].onChange, delegate
		{
			CategoryExtractType categoryExtractType = CategoryExtractType.HP;
			categoryExtractInfo[categoryExtractType] = categoryTypeToggle[(int)categoryExtractType].value;
		});
		EventDelegate.Add(categoryTypeToggle[1].onChange, delegate
		{
			CategoryExtractType categoryExtractType2 = CategoryExtractType.ATK;
			categoryExtractInfo[categoryExtractType2] = categoryTypeToggle[(int)categoryExtractType2].value;
		});
		EventDelegate.Add(categoryTypeToggle[2].onChange, delegate
		{
			CategoryExtractType categoryExtractType3 = CategoryExtractType.DEF;
			categoryExtractInfo[categoryExtractType3] = categoryTypeToggle[(int)categoryExtractType3].value;
		});
		EventDelegate.Add(categoryTypeToggle[3].onChange, delegate
		{
			CategoryExtractType categoryExtractType4 = CategoryExtractType.AGI;
			categoryExtractInfo[categoryExtractType4] = categoryTypeToggle[(int)categoryExtractType4].value;
		});
		EventDelegate.Add(categoryTypeToggle[4].onChange, delegate
		{
			CategoryExtractType categoryExtractType5 = CategoryExtractType.SPECIAL;
			categoryExtractInfo[categoryExtractType5] = categoryTypeToggle[(int)categoryExtractType5].value;
		});
	}

	protected override void ConfirmAction()
	{
		if (onFinished != null)
		{
			// An explicit list takes precedence over the player's inventory. Order matters only
			// for output, and each stage returns a new list.
			List<SSvInventoryParts> list = GetPartsCostExtractList(unitList ?? UserInfo.Inst.PartsList);
			list = GetCategoryExtractList(list);
			list = GetSelectableList(list);
			onFinished(list);
		}
	}

	private List<SSvInventoryParts> GetPartsCostExtractList(List<SSvInventoryParts> allPartsList)
	{
		List<SSvInventoryParts> list = new List<SSvInventoryParts>();
		foreach (SSvInventoryParts allParts in allPartsList)
		{
			// Parts with no base data are dropped here, and again in the category stage.
			SSvPartsBaseData powerUpBaseData = DataContext.GetPowerUpBaseData(allParts.id, false);
			if (powerUpBaseData == null)
			{
				continue;
			}
			switch (currentCostExtractType)
			{
			case CostExtractType.COST_1:
				if (powerUpBaseData.slot == 1)
				{
					list.Add(allParts);
				}
				break;
			case CostExtractType.COST_2:
				if (powerUpBaseData.slot == 2)
				{
					list.Add(allParts);
				}
				break;
			case CostExtractType.COST_3:
				if (powerUpBaseData.slot == 3)
				{
					list.Add(allParts);
				}
				break;
			case CostExtractType.COST_4:
				if (powerUpBaseData.slot == 4)
				{
					list.Add(allParts);
				}
				break;
			// ALL still drops parts whose slot is outside 1 to 4. For example, a part with slot 0
			// never passes.
			case CostExtractType.ALL:
				switch (powerUpBaseData.slot)
				{
				case 1:
				case 2:
				case 3:
				case 4:
					list.Add(allParts);
					break;
				}
				break;
			}
		}
		return list;
	}

	private List<SSvInventoryParts> GetCategoryExtractList(List<SSvInventoryParts> allPartsList)
	{
		List<SSvInventoryParts> list = new List<SSvInventoryParts>();
		foreach (SSvInventoryParts allParts in allPartsList)
		{
			SSvPartsBaseData powerUpBaseData = DataContext.GetPowerUpBaseData(allParts.id, false);
			if (powerUpBaseData == null)
			{
				continue;
			}
			// A part is added once for each checked entry whose GameDef type matches its own. For
			// example, with DEF true and AGI false, a defence part is kept and a mobility part is
			// dropped. An empty map yields an empty list, and input order is kept.
			foreach (KeyValuePair<CategoryExtractType, bool> item in categoryExtractInfo)
			{
				switch (item.Key)
				{
				case CategoryExtractType.HP:
					if (item.Value && powerUpBaseData.type == GameDef.PARTS_TYPE_HP)
					{
						list.Add(allParts);
					}
					break;
				case CategoryExtractType.ATK:
					if (item.Value && powerUpBaseData.type == GameDef.PARTS_TYPE_ATTACK)
					{
						list.Add(allParts);
					}
					break;
				case CategoryExtractType.DEF:
					if (item.Value && powerUpBaseData.type == GameDef.PARTS_TYPE_DEFENCE)
					{
						list.Add(allParts);
					}
					break;
				case CategoryExtractType.AGI:
					if (item.Value && powerUpBaseData.type == GameDef.PARTS_TYPE_MOBILITY)
					{
						list.Add(allParts);
					}
					break;
				case CategoryExtractType.SPECIAL:
					if (item.Value && powerUpBaseData.type == GameDef.PARTS_TYPE_SPECIAL)
					{
						list.Add(allParts);
					}
					break;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Any part with is_lock, unit_bid or unit_id above zero is excluded. Only parts with all three
	/// at zero or below remain.
	/// </summary>
	private List<SSvInventoryParts> GetSelectableList(List<SSvInventoryParts> allPartsList)
	{
		List<SSvInventoryParts> list = new List<SSvInventoryParts>();
		foreach (SSvInventoryParts allParts in allPartsList)
		{
			if (allParts.is_lock > 0)
			{
				continue;
			}
			if (allParts.unit_bid > 0)
			{
				continue;
			}
			if (allParts.unit_id > 0)
			{
				continue;
			}
			list.Add(allParts);
		}
		return list;
	}
}

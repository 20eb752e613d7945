/*
 * Presents six sort-order buttons for the parts list, with the current order highlighted. Open
 * instantiates the panel in its own UI group and appends ChangeSortType to the caller's callback,
 * so a new order runs the caller's handler first and then moves the highlight. Each button plays
 * the select sound and closes the window. The callback fires only when the chosen order differs
 * from the current one, and closing the window clears the group.
 */
using System;

public class PartsSortWin : SortAndFilterBase
{
	private const string Group = "parts_sort_win";

	private const string PartsSortWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Parts/panel_parts_sort.prefab";

	/// <summary>
	/// Combined callback built in Open: the caller's handler followed by ChangeSortType.
	/// </summary>
	public Action<SortAndFilterDef.PartsSortType> SelectedAction;

	public UIEventListener getOldBtn;

	public UIEventListener getNewBtn;

	public UIEventListener effectiveLowBtn;

	public UIEventListener effectiveHighBtn;

	public UIEventListener slotLittleBtn;

	public UIEventListener slotManyBtn;

	private SortAndFilterDef.PartsSortType currentSortType;

	/// <summary>
	/// Sprite on each button, which is the target SetLight turns on and off.
	/// </summary>
	public UISprite GetOldBtnSprite
	{
		get
		{
			return getOldBtn.GetComponent<UISprite>();
		}
	}

	public UISprite GetNewBtnSprite
	{
		get
		{
			return getNewBtn.GetComponent<UISprite>();
		}
	}

	public UISprite EffectiveLowBtnSprite
	{
		get
		{
			return effectiveLowBtn.GetComponent<UISprite>();
		}
	}

	public UISprite EffectiveHighBtnSprite
	{
		get
		{
			return effectiveHighBtn.GetComponent<UISprite>();
		}
	}

	public UISprite SlotLittleBtnSprite
	{
		get
		{
			return slotLittleBtn.GetComponent<UISprite>();
		}
	}

	public UISprite SlotManyBtnSprite
	{
		get
		{
			return slotManyBtn.GetComponent<UISprite>();
		}
	}

	public static void Open(SortAndFilterDef.PartsSortType sortType, Action<SortAndFilterDef.PartsSortType> selectAction)
	{
		PartsSortWin sortWin = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Parts/panel_parts_sort.prefab", "parts_sort_win").GetComponent<PartsSortWin>();
		// Delegate combination; if the caller passed null, only the highlight update remains.
		selectAction += delegate(SortAndFilterDef.PartsSortType type)
		{
			sortWin.ChangeSortType(type);
		};
		sortWin.Init(sortType, selectAction);
		sortWin.winBase.ClosedDelegate = delegate
		{
			UIManager.ClearGroup("parts_sort_win");
		};
		sortWin.winBase.Open();
	}

	private void Init(SortAndFilterDef.PartsSortType sortType, Action<SortAndFilterDef.PartsSortType> selectAction)
	{
		currentSortType = sortType;
		SelectedAction = selectAction;
		// Lights the button for the starting order. GetSprite returns null for a type that is not
		// one of the six buttons.
		SetLight(GetSprite(currentSortType), SortAndFilterBase.LightType.ON);
		getOldBtn.onClick = delegate
		{
			// Taps are ignored while the window is closing, so a second tap cannot fire the
			// callback again.
			if (!winBase.IsClosing)
			{
				// Choosing the order that is already active skips the callback but still plays the
				// sound and closes the window.
				if (currentSortType != SortAndFilterDef.PartsSortType.GET_OLD && SelectedAction != null)
				{
					SelectedAction(SortAndFilterDef.PartsSortType.GET_OLD);
				}
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			}
		};
		getNewBtn.onClick = delegate
		{
			if (!winBase.IsClosing)
			{
				if (currentSortType != SortAndFilterDef.PartsSortType.GET_NEW && SelectedAction != null)
				{
					SelectedAction(SortAndFilterDef.PartsSortType.GET_NEW);
				}
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			}
		};
		effectiveLowBtn.onClick = delegate
		{
			if (!winBase.IsClosing)
			{
				if (currentSortType != SortAndFilterDef.PartsSortType.EFFECTIVE_LOW && SelectedAction != null)
				{
					SelectedAction(SortAndFilterDef.PartsSortType.EFFECTIVE_LOW);
				}
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			}
		};
		effectiveHighBtn.onClick = delegate
		{
			if (!winBase.IsClosing)
			{
				if (currentSortType != SortAndFilterDef.PartsSortType.EFFECTIVE_HIGH && SelectedAction != null)
				{
					SelectedAction(SortAndFilterDef.PartsSortType.EFFECTIVE_HIGH);
				}
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			}
		};
		slotLittleBtn.onClick = delegate
		{
			if (!winBase.IsClosing)
			{
				if (currentSortType != SortAndFilterDef.PartsSortType.SLOT_LITTLE && SelectedAction != null)
				{
					SelectedAction(SortAndFilterDef.PartsSortType.SLOT_LITTLE);
				}
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			}
		};
		slotManyBtn.onClick = delegate
		{
			if (!winBase.IsClosing)
			{
				if (currentSortType != SortAndFilterDef.PartsSortType.SLOT_MANY && SelectedAction != null)
				{
					SelectedAction(SortAndFilterDef.PartsSortType.SLOT_MANY);
				}
				SeManager.PlaySE(SECommonDef.SELECT);
				winBase.Close();
			}
		};
	}

	/// <summary>
	/// The old button's light is turned off before currentSortType changes, because the old value
	/// is needed to find that button.
	/// </summary>
	private void ChangeSortType(SortAndFilterDef.PartsSortType changeSortType)
	{
		SetLight(GetSprite(currentSortType), SortAndFilterBase.LightType.OFF);
		currentSortType = changeSortType;
		SetLight(GetSprite(currentSortType), SortAndFilterBase.LightType.ON);
	}

	/// <summary>
	/// Maps each of the six sort types to its button sprite; any other value yields null.
	/// </summary>
	private UISprite GetSprite(SortAndFilterDef.PartsSortType sortType)
	{
		switch (sortType)
		{
		case SortAndFilterDef.PartsSortType.GET_NEW:
			return GetNewBtnSprite;
		case SortAndFilterDef.PartsSortType.GET_OLD:
			return GetOldBtnSprite;
		case SortAndFilterDef.PartsSortType.EFFECTIVE_HIGH:
			return EffectiveHighBtnSprite;
		case SortAndFilterDef.PartsSortType.EFFECTIVE_LOW:
			return EffectiveLowBtnSprite;
		case SortAndFilterDef.PartsSortType.SLOT_MANY:
			return SlotManyBtnSprite;
		case SortAndFilterDef.PartsSortType.SLOT_LITTLE:
			return SlotLittleBtnSprite;
		default:
			return null;
		}
	}
}

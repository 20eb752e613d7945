/*
 * A single-choice window for the parts filter, with one button per filter type. Open instantiates
 * the panel, chains ChangeSortType after the caller's callback, sets up the buttons and clears its
 * UI group on close. Each button reports its type only when it differs from the current one, then
 * plays a sound and closes the window. GetSprite maps types to button sprites for SetLight
 * highlighting.
 */
using System;
using UnityEngine;

public class PartsFilterWin : SortAndFilterBase
{
	public UISprite AllBtnSprite
	{
		// Each sprite property looks the component up on its button on every read.
		get
		{
			return this.allBtn.GetComponent<UISprite>();
		}
	}

	public UISprite HpBtnSprite
	{
		get
		{
			return this.hpBtn.GetComponent<UISprite>();
		}
	}

	public UISprite AtkBtnSprite
	{
		get
		{
			return this.atkBtn.GetComponent<UISprite>();
		}
	}

	public UISprite DefBtnSprite
	{
		get
		{
			return this.defBtn.GetComponent<UISprite>();
		}
	}

	public UISprite AgiBtnSprite
	{
		get
		{
			return this.agiBtn.GetComponent<UISprite>();
		}
	}

	public UISprite MultiBtnSprite
	{
		get
		{
			return this.multiBtn.GetComponent<UISprite>();
		}
	}

	public static void Open(SortAndFilterDef.PartsFilterType filterType, Action<SortAndFilterDef.PartsFilterType> selectAction)
	{
		PartsFilterWin filterWin = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Parts/panel_parts_filter.prefab", "parts_filter_win").GetComponent<PartsFilterWin>();
		// Adding to the caller's delegate runs the caller's handler first and then moves the
		// highlight to the chosen type.
		selectAction += new Action<SortAndFilterDef.PartsFilterType>(delegate(SortAndFilterDef.PartsFilterType type)
		{
			filterWin.ChangeSortType(type);
		});
		filterWin.Init(filterType, selectAction);
		filterWin.winBase.ClosedDelegate = delegate(WindowBase winBase)
		{
			UIManager.ClearGroup("parts_filter_win");
		};
		filterWin.winBase.Open(SECommonDef.NONE, true);
	}

	private void Init(SortAndFilterDef.PartsFilterType filterType, Action<SortAndFilterDef.PartsFilterType> selectAction)
	{
		this.currentFilterType = filterType;
		this.SelectedAction = selectAction;
		// Only the starting type is lit here; later changes come through ChangeSortType.
		base.SetLight(this.GetSprite(filterType), SortAndFilterBase.LightType.ON);
		this.allBtn.onClick = delegate(GameObject self)
		{
			// Taps while the window is closing are ignored, so a single close can't report twice.
			if (this.winBase.IsClosing)
			{
				return;
			}
			// Choosing the type that is already active skips the callback but still plays the
			// sound and closes.
			if (this.currentFilterType != SortAndFilterDef.PartsFilterType.ALL && this.SelectedAction != null)
			{
				this.SelectedAction(SortAndFilterDef.PartsFilterType.ALL);
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			this.winBase.Close(SECommonDef.NONE, true);
		};
		// The hp, attack, def and agi handlers repeat the all handler's steps for their own type.
		this.hpBtn.onClick = delegate(GameObject self)
		{
			if (this.winBase.IsClosing)
			{
				return;
			}
			if (this.currentFilterType != SortAndFilterDef.PartsFilterType.HP && this.SelectedAction != null)
			{
				this.SelectedAction(SortAndFilterDef.PartsFilterType.HP);
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			this.winBase.Close(SECommonDef.NONE, true);
		};
		this.atkBtn.onClick = delegate(GameObject self)
		{
			if (this.winBase.IsClosing)
			{
				return;
			}
			if (this.currentFilterType != SortAndFilterDef.PartsFilterType.ATTACK && this.SelectedAction != null)
			{
				this.SelectedAction(SortAndFilterDef.PartsFilterType.ATTACK);
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			this.winBase.Close(SECommonDef.NONE, true);
		};
		this.defBtn.onClick = delegate(GameObject self)
		{
			if (this.winBase.IsClosing)
			{
				return;
			}
			if (this.currentFilterType != SortAndFilterDef.PartsFilterType.DEF && this.SelectedAction != null)
			{
				this.SelectedAction(SortAndFilterDef.PartsFilterType.DEF);
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			this.winBase.Close(SECommonDef.NONE, true);
		};
		this.agiBtn.onClick = delegate(GameObject self)
		{
			if (this.winBase.IsClosing)
			{
				return;
			}
			if (this.currentFilterType != SortAndFilterDef.PartsFilterType.AGI && this.SelectedAction != null)
			{
				this.SelectedAction(SortAndFilterDef.PartsFilterType.AGI);
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			this.winBase.Close(SECommonDef.NONE, true);
		};
		// The multi button selects SPECIAL and follows the same steps as the other buttons.
		this.multiBtn.onClick = delegate(GameObject self)
		{
			if (this.winBase.IsClosing)
			{
				return;
			}
			if (this.currentFilterType != SortAndFilterDef.PartsFilterType.SPECIAL && this.SelectedAction != null)
			{
				this.SelectedAction(SortAndFilterDef.PartsFilterType.SPECIAL);
			}
			SeManager.PlaySE(SECommonDef.SELECT, false);
			this.winBase.Close(SECommonDef.NONE, true);
		};
	}

	private void ChangeSortType(SortAndFilterDef.PartsFilterType changeFilterType)
	{
		// The old sprite is unlit before currentFilterType is overwritten, since this call reads
		// the field.
		base.SetLight(this.GetSprite(this.currentFilterType), SortAndFilterBase.LightType.OFF);
		this.currentFilterType = changeFilterType;
		base.SetLight(this.GetSprite(this.currentFilterType), SortAndFilterBase.LightType.ON);
	}

	private UISprite GetSprite(SortAndFilterDef.PartsFilterType filterType)
	{
		switch (filterType)
		{
		case SortAndFilterDef.PartsFilterType.ALL:
			return this.AllBtnSprite;
		case SortAndFilterDef.PartsFilterType.HP:
			return this.HpBtnSprite;
		case SortAndFilterDef.PartsFilterType.ATTACK:
			return this.AtkBtnSprite;
		case SortAndFilterDef.PartsFilterType.DEF:
			return this.DefBtnSprite;
		case SortAndFilterDef.PartsFilterType.AGI:
			return this.AgiBtnSprite;
		case SortAndFilterDef.PartsFilterType.SPECIAL:
			return this.MultiBtnSprite;
		default:
			// A type without a button gets no sprite, so SetLight receives null.
			return null;
		}
	}

	/// <summary>
	/// Init sets this to the caller's callback with ChangeSortType appended, and the button
	/// handlers call it.
	/// </summary>
	public Action<SortAndFilterDef.PartsFilterType> SelectedAction;

	private const string Group = "parts_filter_win";

	private const string PartsFilterWinPath = "Assets/Design/MenuUI/MenuFlow/SortAndFilter/Prefab/Parts/panel_parts_filter.prefab";

	public UIEventListener allBtn;

	public UIEventListener hpBtn;

	public UIEventListener atkBtn;

	public UIEventListener defBtn;

	public UIEventListener agiBtn;

	public UIEventListener multiBtn;

	/// <summary>
	/// The type that is currently lit; button handlers compare against it to skip reporting a
	/// repeat choice.
	/// </summary>
	private SortAndFilterDef.PartsFilterType currentFilterType;
}

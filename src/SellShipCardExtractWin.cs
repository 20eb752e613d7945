/*
 * Lets the player choose rarities for bulk-selling ship or support cards, then passes the matching
 * sellable cards to a callback. Open stores the optional source list and calls Init with the
 * current tab, which fixes the card type to match. ToggleSetup presets the rarity toggles and
 * attaches handlers that fill rarityExtractInfo. On confirm, cards are filtered by tab type and
 * checked rarity, then by team, lock and no-sell flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SellShipCardExtractWin : SellExtractWinCommon
{
	#region ENUM
	/// <summary>
	/// Each value indexes rarityTypeToggle. SR, R, UC and C match GetRarity results 4, 3, 2 and 1.
	/// </summary>
	public enum RarityExtractType
	{
		SR = 0,
		R,
		UC,
		C,
	}
	#endregion

	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/SellItems/prefab/panel_batch_sel_battleship_support.prefab";

	[SerializeField]
	private UIToggle[] rarityTypeToggle;

	private BelongingsList.BelongingsTabType currentTabType;

	private Action<List<SSvCard>> onFinished;

	private List<SSvCard> unitList;

	/// <summary>
	/// Only the toggle handlers fill this map, so a rarity with no entry counts as unchecked.
	/// </summary>
	private Dictionary<RarityExtractType, bool> rarityExtractInfo = new Dictionary<RarityExtractType, bool>();


	public static void Open(BelongingsList.BelongingsTabType currentTabType, Action<List<SSvCard>> onFinished, List<SSvCard> list = null)
	{
		SellShipCardExtractWin win = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<SellShipCardExtractWin>();
		win.unitList = list;
		win.Init(currentTabType, onFinished);
		win.winBase.Open(SECommonDef.NONE, true);
	}

	private void Init(BelongingsList.BelongingsTabType currentTabType, Action<List<SSvCard>> onFinished)
	{
		this.currentTabType = currentTabType;
		this.onFinished = onFinished;
		ToggleSetup();
		if (unitList != null)
		{
			ReplaceLocalization("SELL_SHIP_EXTRACT_DETAIL", "PRESENTBOX_SELL_SHIP_EXTRACT_DETAIL");
		}
	}

	private void ToggleSetup()
	{
		// All rarities are cleared, then C and UC are checked. These assignments happen before the
		// handlers below are attached.
		foreach (RarityExtractType rarityType in Enum.GetValues(typeof(RarityExtractType)))
		{
			rarityTypeToggle[(int)rarityType].value = false;
		}
		rarityTypeToggle[3].value = true;
		rarityTypeToggle[2].value = true;
		// Each handler stores its toggle's current state under its rarity, whether on or off.
		EventDelegate.Add(rarityTypeToggle[3].onChange, delegate
		{
			RarityExtractType rarityExtractType = RarityExtractType.C;
			rarityExtractInfo[rarityExtractType] = rarityTypeToggle[(int)rarityExtractType].value;
		});
		EventDelegate.Add(rarityTypeToggle[2].onChange, delegate
		{
			RarityExtractType rarityExtractType2 = RarityExtractType.UC;
			rarityExtractInfo[rarityExtractType2] = rarityTypeToggle[(int)rarityExtractType2].value;
		});
		EventDelegate.Add(rarityTypeToggle[1].onChange, delegate
		{
			RarityExtractType rarityExtractType3 = RarityExtractType.R;
			rarityExtractInfo[rarityExtractType3] = rarityTypeToggle[(int)rarityExtractType3].value;
		});
		EventDelegate.Add(rarityTypeToggle[0].onChange, delegate
		{
			RarityExtractType rarityExtractType4 = RarityExtractType.SR;
			rarityExtractInfo[rarityExtractType4] = rarityTypeToggle[(int)rarityExtractType4].value;
		});
	}

	protected override void ConfirmAction()
	{
		if (onFinished != null)
		{
			// Without an explicit list, the player's full card list is filtered.
			List<SSvCard> list = GetRarityExtractList(unitList ?? UserInfo.Inst.CardList);
			list = GetSelectableList(list);
			if (list != null)
			{
				onFinished(list);
			}
		}
	}

	private List<SSvCard> GetRarityExtractList(List<SSvCard> allCardList)
	{
		List<SSvCard> list = new List<SSvCard>();
		foreach (SSvCard allCard in allCardList)
		{
			// The SHIP tab keeps card type 1 and the SUPPORT tab keeps type 2. Any other tab
			// leaves -1, so only a card of type -1 could pass.
			int num = -1;
			if (currentTabType == global::BelongingsList.BelongingsTabType.SHIP)
			{
				num = 1;
			}
			else if (currentTabType == global::BelongingsList.BelongingsTabType.SUPPORT)
			{
				num = 2;
			}
			if (allCard.type != num)
			{
				continue;
			}
			// A card is added for each checked entry that equals its rarity. For example, with UC
			// true, a card of rarity 2 is kept and one of rarity 4 is dropped.
			foreach (KeyValuePair<RarityExtractType, bool> item in rarityExtractInfo)
			{
				int rarity = StructDefExtentions.GetRarity(allCard);
				switch (item.Key)
				{
				case RarityExtractType.SR:
					if (item.Value && rarity == 4)
					{
						list.Add(allCard);
					}
					break;
				case RarityExtractType.R:
					if (item.Value && rarity == 3)
					{
						list.Add(allCard);
					}
					break;
				case RarityExtractType.UC:
					if (item.Value && rarity == 2)
					{
						list.Add(allCard);
					}
					break;
				case RarityExtractType.C:
					if (item.Value && rarity == 1)
					{
						list.Add(allCard);
					}
					break;
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Cards are dropped if team is 1 or is_lock is 1 or 2. Other is_lock values pass this check.
	/// </summary>
	private List<SSvCard> GetSelectableList(List<SSvCard> allCardList)
	{
		List<SSvCard> list = new List<SSvCard>();
		foreach (SSvCard allCard in allCardList)
		{
			if (allCard.team == 1)
			{
				continue;
			}
			if (allCard.is_lock == 1 || allCard.is_lock == 2)
			{
				continue;
			}
			switch (allCard.type)
			{
			// Captain and support cards also need base data whose ng_sell is not 1. Cards of other
			// types skip these lookups.
			case GameDef.CARD_TYPE_CAPTAIN:
			{
				SSvCaptainBaseData captainBaseData = DataContext.GetCaptainBaseData(allCard.bid, false);
				if (captainBaseData == null)
				{
					continue;
				}
				if (captainBaseData.ng_sell == 1)
				{
					continue;
				}
				break;
			}
			case GameDef.CARD_TYPE_SUPPORT:
			{
				SSvSupportBaseData supportBaseData = DataContext.GetSupportBaseData(allCard.bid, false);
				if (supportBaseData == null)
				{
					continue;
				}
				if (supportBaseData.ng_sell == 1)
				{
					continue;
				}
				break;
			}
			}
			list.Add(allCard);
		}
		return list;
	}
}

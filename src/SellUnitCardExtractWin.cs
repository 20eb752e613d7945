/*
 * Lets the player pick a card kind and rarities for bulk-selling unit and reinforce cards, then
 * passes the sellable matches to a callback. Open stores the optional source list and calls Init.
 * Init sets up the toggles, plays a select sound on player changes and keeps
 * currentCardExtractType and rarityExtractInfo current. On confirm, cards pass through a kind
 * filter, then a rarity filter, then a check on team, lock and base data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SellUnitCardExtractWin : SellExtractWinCommon
{
	#region ENUM
	/// <summary>
	/// Each value indexes cardTypeToggle, so that array needs seven entries in this order. UNIT and
	/// ALL check the card type, and the rest match a reinforce subtype through CheckReinforceType.
	/// </summary>
	public enum CardExtractType
	{
		UNIT = 0,
		SELL_MATERIAL,
		REINFORCE_EXP,
		REINFORCE_SKILL,
		REINFORCE_BREAK,
		REINFORCE_TRANS,
		ALL,
	}

	/// <summary>
	/// Indexes rarityTypeToggle. SR, R, UC and C match GetRarity results 4, 3, 2 and 1.
	/// </summary>
	public enum RarityExtractType
	{
		SR = 0,
		R,
		UC,
		C,
	}
	#endregion

	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/SellItems/prefab/panel_batch_sel_battle_unit.prefab";

	[SerializeField]
	private UIToggle[] cardTypeToggle;

	[SerializeField]
	private UIToggle[] rarityTypeToggle;

	private Action<List<SSvCard>> onFinished;

	private List<SSvCard> unitList;

	/// <summary>
	/// This flag is true from the start of ToggleSetup until the next frame. While it is set, the
	/// sound handlers stay silent, so the initial toggle states make no sound.
	/// </summary>
	private bool toggleSetup;

	private CardExtractType currentCardExtractType = CardExtractType.ALL;

	/// <summary>
	/// Only the rarity toggle handlers fill this map, so a rarity with no entry counts as
	/// unchecked.
	/// </summary>
	private Dictionary<RarityExtractType, bool> rarityExtractInfo = new Dictionary<RarityExtractType, bool>();

	public static void Open(Action<List<SSvCard>> onFinished, List<SSvCard> list = null)
	{
		SellUnitCardExtractWin win = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<SellUnitCardExtractWin>();
		win.unitList = list;
		win.Init(onFinished);
		win.winBase.Open(SECommonDef.NONE, true);
	}

	private void Init(Action<List<SSvCard>> onFinished)
	{
		this.onFinished = onFinished;
		ToggleSetup();
		if (unitList != null)
		{
			ReplaceLocalization("SELL_UNIT_EXTRACT_DETAIL", "PRESENTBOX_SELL_UNIT_EXTRACT_DETAIL");
		}
	}

	private IEnumerator ToggleSetupEnd()
	{
		// A Unity coroutine resumes after a null yield on the next frame, so the flag also covers
		// any onChange raised later in the setup frame.
		yield return null;
		toggleSetup = false;
	}

	private void ToggleSetup()
	{
		// The flag is set before any toggle value changes, so the coroutine started here clears it
		// only after the rest of this method runs.
		toggleSetup = true;
		StartCoroutine(ToggleSetupEnd());
		foreach (CardExtractType type in Enum.GetValues(typeof(CardExtractType)))
		{
			// Only ALL starts checked, which matches the initial value of currentCardExtractType.
			cardTypeToggle[(int)type].value = type == CardExtractType.ALL;
		}
		foreach (RarityExtractType rarityType in Enum.GetValues(typeof(RarityExtractType)))
		{
			rarityTypeToggle[(int)rarityType].value = false;
		}
		foreach (CardExtractType type2 in Enum.GetValues(typeof(CardExtractType)))
		{
			// Copying the loop variable gives each closure its own type to compare against.
			CardExtractType toggleType = type2;
			EventDelegate.Add(cardTypeToggle[(int)toggleType].onChange, delegate
			{
				// These sound handlers are attached before the handlers that update
				// currentCardExtractType. When delegates run in the order added, this comparison
				// sees the selection before the change, so choosing the already active kind stays
				// silent.
				if (!toggleSetup && currentCardExtractType != toggleType)
				{
					SeManager.PlaySE(SECommonDef.SELECT, false);
				}
			});
		}
		foreach (RarityExtractType rarityType2 in Enum.GetValues(typeof(RarityExtractType)))
		{
			// Every rarity toggle change outside setup plays the select sound, whether the toggle
			// turns on or off.
			EventDelegate.Add(rarityTypeToggle[(int)rarityType2].onChange, delegate
			{
				if (!toggleSetup)
				{
					SeManager.PlaySE(SECommonDef.SELECT, false);
				}
			});
		}
		// Each kind handler takes over the selection only when its toggle turns on. Turning a
		// toggle off keeps the last choice.
		EventDelegate.Add(cardTypeToggle[0].onChange, delegate
		{
			if (cardTypeToggle[0].value)
			{
				currentCardExtractType = CardExtractType.UNIT;
			}
		});
		EventDelegate.Add(cardTypeToggle[1].onChange, delegate
		{
			if (cardTypeToggle[1].value)
			{
				currentCardExtractType = CardExtractType.SELL_MATERIAL;
			}
		});
		EventDelegate.Add(cardTypeToggle[2].onChange, delegate
		{
			if (cardTypeToggle[2].value)
			{
				currentCardExtractType = CardExtractType.REINFORCE_EXP;
			}
		});
		EventDelegate.Add(cardTypeToggle[3].onChange, delegate
		{
			if (cardTypeToggle[3].value)
			{
				currentCardExtractType = CardExtractType.REINFORCE_SKILL;
			}
		});
		EventDelegate.Add(cardTypeToggle[4].onChange, delegate
		{
			if (cardTypeToggle[4].value)
			{
				currentCardExtractType = CardExtractType.REINFORCE_BREAK;
			}
		});
		EventDelegate.Add(cardTypeToggle[5].onChange, delegate
		{
			if (cardTypeToggle[5].value)
			{
				currentCardExtractType = CardExtractType.REINFORCE_TRANS;
			}
		});
		EventDelegate.Add(cardTypeToggle[6].onChange, delegate
		{
			if (cardTypeToggle[6].value)
			{
				currentCardExtractType = CardExtractType.ALL;
			}
		});
		// C and UC start checked before their handlers are attached.
		rarityTypeToggle[3].value = true;
		rarityTypeToggle[2].value = true;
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
			// The order is kind filter, then rarity filter, then the sellable check. Each stage
			// returns a new list.
			List<SSvCard> list = GetCardExtractList(unitList ?? UserInfo.Inst.CardList);
			list = GetRarityExtractList(list);
			list = GetSelectableList(list);
			onFinished(list);
		}
	}

	private List<SSvCard> GetCardExtractList(List<SSvCard> allCardList)
	{
		List<SSvCard> list = new List<SSvCard>();
		foreach (SSvCard allCard in allCardList)
		{
			switch (currentCardExtractType)
			{
			case CardExtractType.UNIT:
				if (allCard.type == GameDef.CARD_TYPE_UNIT)
				{
					list.Add(allCard);
				}
				break;
			case CardExtractType.SELL_MATERIAL:
				if (CheckReinforceType(allCard, GameDef.REINFORCE_CARD_TYPE_SALE))
				{
					list.Add(allCard);
				}
				break;
			case CardExtractType.REINFORCE_EXP:
				if (CheckReinforceType(allCard, GameDef.REINFORCE_CARD_TYPE_NORMAL))
				{
					list.Add(allCard);
				}
				break;
			case CardExtractType.REINFORCE_SKILL:
				if (CheckReinforceType(allCard, GameDef.REINFORCE_CARD_TYPE_FINISHER))
				{
					list.Add(allCard);
				}
				break;
			case CardExtractType.REINFORCE_BREAK:
				if (CheckReinforceType(allCard, GameDef.REINFORCE_CARD_TYPE_BREAK))
				{
					list.Add(allCard);
				}
				break;
			case CardExtractType.REINFORCE_TRANS:
				if (CheckReinforceType(allCard, GameDef.REINFORCE_CARD_TYPE_SHIFT))
				{
					list.Add(allCard);
				}
				break;
			// ALL still drops any card that is neither a unit card nor a reinforce card.
			case CardExtractType.ALL:
				if (allCard.type == GameDef.CARD_TYPE_UNIT || allCard.type == GameDef.CARD_TYPE_REINFORCE)
				{
					list.Add(allCard);
				}
				break;
			}
		}
		return list;
	}

	private List<SSvCard> GetRarityExtractList(List<SSvCard> allCardList)
	{
		List<SSvCard> list = new List<SSvCard>();
		foreach (SSvCard allCard in allCardList)
		{
			// A card is added for each checked entry that equals its rarity. For example, with C
			// and UC true, rarity 1 and rarity 2 cards remain and rarity 3 cards are dropped. An
			// empty map drops all cards.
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
	/// Cards are dropped if team is 1 or is_lock is above zero. Unit cards also need base data with
	/// ng_sell not equal to 1. Reinforce cards only need base data to exist.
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
			if (allCard.is_lock > 0)
			{
				continue;
			}
			switch (allCard.type)
			{
			case GameDef.CARD_TYPE_UNIT:
			{
				SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(allCard.bid, false);
				if (unitBaseData == null)
				{
					continue;
				}
				if (unitBaseData.ng_sell == 1)
				{
					continue;
				}
				break;
			}
			case GameDef.CARD_TYPE_REINFORCE:
			{
				SSvReinforceCardBaseData reinforceCardBaseData = DataContext.GetReinforceCardBaseData(allCard.bid, false);
				if (reinforceCardBaseData == null)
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

	/// <summary>
	/// Returns true only for a reinforce card whose base data exists and whose reinforce type
	/// equals checkType. Any other card type, or missing base data, gives false.
	/// </summary>
	private bool CheckReinforceType(SSvCard card, int checkType)
	{
		if (card.type != GameDef.CARD_TYPE_REINFORCE)
		{
			return false;
		}
		SSvReinforceCardBaseData reinforceCardBaseData = DataContext.GetReinforceCardBaseData(card.bid, false);
		if (reinforceCardBaseData == null)
		{
			return false;
		}
		return reinforceCardBaseData.type == checkType;
	}
}

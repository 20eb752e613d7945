using System;
using System.Collections.Generic;
using PP = PilotDesignated;

/// <summary>
/// ユニット一覧のデータ: the owned card list that the unit lists show, filtered and sorted.
/// MemoState tells whether UserInfo.Inst.CardList holds the server's current list (MEMORIZED);
/// screens that change cards set NO_MEMO, and the next list screen fetches the list again.
/// NONE and EMPTY are the names other screens give to that same not-memorized state.
/// While specific units are set (a pilot chip looking for its capable units), only they are listed.
/// The VS parameters (a unit's stats in VS battles with its pilot's bonuses) are kept per unit
/// until the unit or its pilot changes.
/// </summary>
public class UnitCardListDataModel : ConnectBase
{
	public enum MEMO_STATE
	{
		NO_MEMO = 0,
		NONE = 0,
		EMPTY = 0,
		MEMORIZED = 1,
	}

	private static UnitCardListDataModel instance;

	private List<long> specificUnitList = new List<long>();

	private Dictionary<long, StructDefExtentions.BasicParam> vsParamCache = new Dictionary<long, StructDefExtentions.BasicParam>();

	public MEMO_STATE MemoState = MEMO_STATE.NO_MEMO;

	public static UnitCardListDataModel Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new UnitCardListDataModel();
			}
			return instance;
		}
	}

	/// <summary>
	/// 所持カードリストを取り直して記憶済みにする
	/// </summary>
	public static void UpdateMemorizedUnitList(Action onFinished, Action onError = null)
	{
		bool requested = UserInfo.Inst.UpdateCardList((bool success) =>
		{
			if (success)
			{
				Instance.MemoState = MEMO_STATE.MEMORIZED;
				Instance.vsParamCache.Clear();
				if (onFinished != null)
				{
					onFinished();
				}
			}
			else if (onError != null)
			{
				onError();
			}
		});
		if (!requested && onError != null)
		{
			onError();
		}
	}

	public static void ClearSpecificUnit()
	{
		Instance.specificUnitList.Clear();
	}

	public void AddSpecificUnit(long uniqId)
	{
		if (!specificUnitList.Contains(uniqId))
		{
			specificUnitList.Add(uniqId);
		}
	}

	public SSvCard GetCardByUniqId(long uniqId)
	{
		if (UserInfo.Inst.CardList == null)
		{
			return null;
		}
		return UserInfo.Inst.CardList.Find(t => t.uniq_id == uniqId);
	}

	public int GetRarity(SSvCard card)
	{
		return card.GetRarity();
	}

	/// <summary>
	/// 表示対象とフィルタで絞り込んだリスト（特定ユニット指定中はそのユニットだけ）
	/// </summary>
	public List<SSvCard> GetAddFilterCardList(DispInfo.ShowTarget showTarget, List<SSvCard> cardList, List<FilterGroup> filterGroupList)
	{
		List<SSvCard> list = (cardList != null) ? new List<SSvCard>(cardList) : new List<SSvCard>();
		if (specificUnitList.Count > 0)
		{
			list = list.FindAll(t => specificUnitList.Contains(t.uniq_id));
		}
		return CardListUtil.Filter(showTarget, list, filterGroupList);
	}

	/// <summary>
	/// ソートした新しいリストを返す
	/// </summary>
	public List<SSvCard> sortStart(List<SSvCard> cardList, List<SortAndFilterDef.UnitSortType> sortTypeList)
	{
		List<SSvCard> list = (cardList != null) ? new List<SSvCard>(cardList) : new List<SSvCard>();
		CardListUtil.Sort(list, sortTypeList);
		return list;
	}

	/// <summary>
	/// 渡したリストをその場でソート
	/// </summary>
	public void CardSort(List<SSvCard> cardList, List<SortAndFilterDef.UnitSortType> sortTypeList)
	{
		CardListUtil.Sort(cardList, sortTypeList);
	}

	/// <summary>
	/// 所持ユニットのVS能力値（パイロットの専用機・能力ボーナス込み）
	/// </summary>
	public StructDefExtentions.BasicParam getCalcVsBasicParam(SSvCard card)
	{
		StructDefExtentions.BasicParam param;
		if (vsParamCache.TryGetValue(card.uniq_id, out param))
		{
			return param;
		}
		SSvInventoryPilotChip chip = null;
		if (card.p_chip_uid != 0 && UserInfo.Inst.PilotChipList != null)
		{
			chip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == card.p_chip_uid);
		}
		param = CalcVsBasicParam(card, chip);
		vsParamCache[card.uniq_id] = param;
		return param;
	}

	/// <summary>
	/// 他のユーザーのユニットのVS能力値（そのユーザーのパイロットのボーナス込み）
	/// </summary>
	public StructDefExtentions.BasicParam getHelperPilotBonusBasicParam(SSvCard card, int pilotBid, int pilotRank, int pilotPersonalizeId, SSvUserPilotChipSkill[] pilotSkill)
	{
		SSvInventoryPilotChip chip = null;
		if (pilotBid > 0)
		{
			chip = new SSvInventoryPilotChip();
			chip.b_id = pilotBid;
			chip.unit_uid = card.uniq_id;
			chip.unit_bid = card.bid;
			chip.rank = (byte)pilotRank;
			chip.personalize_id = pilotPersonalizeId;
			chip.skill = pilotSkill;
		}
		return CalcVsBasicParam(card, chip);
	}

	public void removeCalcVsBasicParam(long uniqId)
	{
		vsParamCache.Remove(uniqId);
	}

	private static StructDefExtentions.BasicParam CalcVsBasicParam(SSvCard card, SSvInventoryPilotChip chip)
	{
		StructDefExtentions.BasicParam param = new StructDefExtentions.BasicParam(card.hp2, card.atk2, card.def2, card.agi2, (int)card.mov2);
		if (chip == null)
		{
			return param;
		}
		SSvUnit unit = new SSvUnit();
		unit.uid = card.uniq_id;
		unit.bid = card.bid;
		unit.lv = card.lv;
		unit.limit = card.limit;
		unit.cstm_hp = card.cstm_hp;
		unit.cstm_atk = card.cstm_atk;
		unit.cstm_def = card.cstm_def;
		unit.cstm_agi = card.cstm_agi;
		unit.bns1 = card.bns1;
		unit.bns2 = card.bns2;
		unit.bns3 = card.bns3;
		unit.p_chip_uid = chip.u_id;
		unit.p_chip_bid = chip.b_id;
		unit.skl_omega = card.skl_omega;
		unit.skl_xomega = card.skl_xomega;
		unit.chip = chip;
		PP.DataUtil.BonusParam designated = PP.DataUtil.GetDispDesignatedBonus(unit);
		PP.DataUtil.BonusParam ability = PP.DataUtil.GetDispAbilityBonus(unit);
		param.Hp += designated.basic.Hp + ability.basic.Hp;
		param.Atk += designated.basic.Atk + ability.basic.Atk;
		param.Def += designated.basic.Def + ability.basic.Def;
		param.Agi += designated.basic.Agi + ability.basic.Agi;
		return param;
	}
}

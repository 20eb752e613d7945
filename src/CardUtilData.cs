using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// A card in the one form that the list sorts and filters (CardListUtil) read: the card's own
/// data, plus what the list knows about its owner and its pilot chip. Converters fill one from an
/// owned card, a friend's helper, a helper row or a pilot chip; a converter returns false for
/// data it cannot use.
/// </summary>
public class CardUtilData : SSvCard
{
	public delegate bool Converter<TYPE>(CardUtilData dst, TYPE src);

	/// <summary>
	/// True for the player's own card; then the pilot chip is looked up in the player's data,
	/// otherwise fPchipId, pRank, fPersonalizeId and fPilotSKillList describe it.
	/// </summary>
	public bool isMyData;

	public int user_id;

	/// <summary>
	/// The owner's rank.
	/// </summary>
	public int rank;

	/// <summary>
	/// The owner's last login time.
	/// </summary>
	public long lastTime;

	public int fPchipId;

	public int pRank;

	public int fPersonalizeId;

	public SSvUserPilotChipSkill[] fPilotSKillList;

	/// <summary>
	/// Ids of the pilot chip's skills.
	/// </summary>
	public List<int> skillIdList = new List<int>();

	/// <summary>
	/// Friends weigh 2, guild members 1, others 0.
	/// </summary>
	public int friendWeight;

	public int sortWeight;

	private static readonly FieldInfo[] cardFields = typeof(SSvCard).GetFields(BindingFlags.Public | BindingFlags.Instance);

	/// <summary>
	/// Clears every value, so that a reused instance keeps nothing of the previous card.
	/// </summary>
	public void Init()
	{
		SSvCard empty = new SSvCard();
		foreach (FieldInfo field in cardFields)
		{
			field.SetValue(this, field.GetValue(empty));
		}
		isMyData = false;
		user_id = 0;
		rank = 0;
		lastTime = 0L;
		fPchipId = 0;
		pRank = 0;
		fPersonalizeId = 0;
		fPilotSKillList = null;
		skillIdList = new List<int>();
		friendWeight = 0;
		sortWeight = 0;
	}

	private void CopyCard(SSvCard card)
	{
		foreach (FieldInfo field in cardFields)
		{
			field.SetValue(this, field.GetValue(card));
		}
	}

	private void SetPilotSkills(SSvUserPilotChipSkill[] skills)
	{
		fPilotSKillList = skills;
		skillIdList = new List<int>();
		if (skills != null)
		{
			foreach (SSvUserPilotChipSkill skill in skills)
			{
				if (skill != null && skill.id != 0)
				{
					skillIdList.Add(skill.id);
				}
			}
		}
	}

	/// <summary>
	/// An owned card.
	/// </summary>
	public static bool SSvCardConverter<TYPE>(CardUtilData dst, TYPE src)
	{
		SSvCard card = src as SSvCard;
		if (card == null)
		{
			return false;
		}
		dst.CopyCard(card);
		dst.isMyData = true;
		dst.user_id = PlayerContext.userID;
		SSvInventoryPilotChip chip = UserInfo.Inst.GetPilotChipBySSvCard(card);
		if (chip != null)
		{
			dst.fPchipId = chip.b_id;
			dst.pRank = chip.rank;
			dst.fPersonalizeId = chip.personalize_id;
			dst.SetPilotSkills(chip.skill);
		}
		return true;
	}

	/// <summary>
	/// A friend's helper (leader) card.
	/// </summary>
	public static bool SSvFriendListConverter<TYPE>(CardUtilData dst, TYPE src)
	{
		SSvFriendList friend = src as SSvFriendList;
		if (friend == null)
		{
			return false;
		}
		dst.isMyData = false;
		dst.uniq_id = friend.l_uid;
		dst.bid = friend.l_bid;
		dst.lv = friend.l_lv;
		dst.hp = friend.l_hp;
		dst.atk = friend.l_atk;
		dst.def = friend.l_def;
		dst.agi = friend.l_agi;
		dst.mov = friend.l_mov;
		dst.total = friend.l_total;
		dst.hp2 = friend.l_hp2;
		dst.atk2 = friend.l_atk2;
		dst.def2 = friend.l_def2;
		dst.agi2 = friend.l_agi2;
		dst.mov2 = friend.l_mov2;
		dst.total2 = friend.l_total2;
		dst.p_chip_bid = friend.p_chip_bid;
		dst.skl_omega = friend.skl_omega;
		dst.skl_xomega = friend.skl_xomega;
		dst.user_id = friend.user_id;
		dst.rank = friend.rank;
		dst.lastTime = friend.lasttime;
		dst.fPchipId = friend.p_chip_bid;
		dst.pRank = friend.p_chip_rank;
		dst.fPersonalizeId = friend.pc_personalize_id;
		dst.SetPilotSkills(friend.p_chip_skill);
		dst.friendWeight = (friend.is_friend != 0) ? 2 : ((friend.is_g_member != 0) ? 1 : 0);
		return true;
	}

	/// <summary>
	/// A row of the helper selection: its friend's helper card.
	/// </summary>
	public static bool HelperResConverter<TYPE>(CardUtilData dst, TYPE src)
	{
		HelperSelectionView.Helper_Res_Data helper = src as HelperSelectionView.Helper_Res_Data;
		if (helper == null || !SSvFriendListConverter(dst, helper.helper_detail))
		{
			return false;
		}
		dst.friendWeight = helper.is_friend ? 2 : (helper.is_member ? 1 : 0);
		return true;
	}

	/// <summary>
	/// An owned pilot chip, as the card of its base id.
	/// </summary>
	public static bool SSvInventoryPilotChipConverter<TYPE>(CardUtilData dst, TYPE src)
	{
		SSvInventoryPilotChip chip = src as SSvInventoryPilotChip;
		if (chip == null)
		{
			return false;
		}
		dst.isMyData = false;
		dst.uniq_id = chip.u_id;
		dst.bid = chip.b_id;
		dst.is_lock = chip.is_lock;
		dst.type = GameDef.CARD_TYPE_PILOT_CHIP;
		dst.user_id = PlayerContext.userID;
		dst.fPchipId = chip.b_id;
		dst.pRank = chip.rank;
		dst.fPersonalizeId = chip.personalize_id;
		dst.SetPilotSkills(chip.skill);
		return true;
	}

	/// <summary>
	/// Compares two sort or filter values: numbers by value, strings by ordinal, lists element by
	/// element and then by length; a null comes first.
	/// </summary>
	public static int CompObjValue(object a, object b)
	{
		if (a == null || b == null)
		{
			return (a == null ? 0 : 1) - (b == null ? 0 : 1);
		}
		if (a is string || b is string)
		{
			return string.CompareOrdinal(a.ToString(), b.ToString());
		}
		System.Collections.IList listA = a as System.Collections.IList;
		System.Collections.IList listB = b as System.Collections.IList;
		if (listA != null && listB != null)
		{
			int count = Math.Min(listA.Count, listB.Count);
			for (int i = 0; i < count; i++)
			{
				int ret = CompObjValue(listA[i], listB[i]);
				if (ret != 0)
				{
					return ret;
				}
			}
			return listA.Count.CompareTo(listB.Count);
		}
		if (a is IConvertible && b is IConvertible && !(a is bool) && !(b is bool))
		{
			return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
		}
		IComparable comparable = a as IComparable;
		if (comparable != null && a.GetType() == b.GetType())
		{
			return comparable.CompareTo(b);
		}
		return a.Equals(b) ? 0 : string.CompareOrdinal(a.ToString(), b.ToString());
	}

	/// <summary>
	/// The card's cost in a VS party: a unit's arena cost less its pilot chip's rank bonus
	/// (DataContext.GetUnitVCostReflectedPilotRankBonus; the player's own chip for the player's own
	/// card, else fPchipId at pRank), a ship's cost_arena, 0 for any other card.
	/// </summary>
	public int GetCostArena()
	{
		if (type == GameDef.CARD_TYPE_UNIT)
		{
			if (isMyData)
			{
				return DataContext.GetUnitVCostReflectedPilotRankBonus(bid, UserInfo.Inst.GetPilotChipBySSvCard(this));
			}
			return DataContext.GetUnitVCostReflectedPilotRankBonus(bid, fPchipId, pRank);
		}
		if (type == GameDef.CARD_TYPE_CAPTAIN)
		{
			SSvCaptainBaseData captain = DataContext.GetCaptainBaseData(bid);
			return (captain != null) ? captain.cost_arena : 0;
		}
		return 0;
	}
}

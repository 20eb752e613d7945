/// <summary>
/// Helpers over the game's data structures (cards, units, pilots, quests), and the value types they
/// share.
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// The basic parameters of a unit.
	/// </summary>
	public class BasicParam
	{
		public int Hp;
		public int Atk;
		public int Def;
		public int Agi;
		public float Mov;

		public BasicParam()
		{
		}

		public BasicParam(int hp, int atk, int def, int agi, float mov)
		{
			Hp = hp;
			Atk = atk;
			Def = def;
			Agi = agi;
			Mov = mov;
		}
	}

	/// <summary>
	/// Kinds of parameter an ability changes (the prm*_type of skill data).
	/// </summary>
	public enum BasicParamType
	{
		Hp,
		Atk,
		Def,
		ReduceAtk,
		Reduce_Def,
		RateAtk,
		RateDef,
		RateReduceAtk,
		RateReduce_Def,
		ActionPoint,
		ReduceActionPoint,
		HitRate,
		ReduceHitRate,
		AvoidRate,
		ReduceAvoidRate,
		Critical,
		ReduceCritical,
		CriticalDamage,
		ReduceCriticalDamage,
		GuardAvoidRate,
		AbnormalResist
	}

	/// <summary>
	/// Which specific (unit-only) abilities count: none, those of normal battles, those of VS
	/// battles, all, or none because the unit cannot have them.
	/// </summary>
	public enum SpecificAbilityType
	{
		NONE,
		Normal,
		VS,
		ALL,
		CANNOT
	}

	/// <summary>
	/// Quest categories, as the quest data numbers them.
	/// </summary>
	public enum QuestCategoryPoint
	{
		STORY,
		CHALLENGE,
		ELITE,
		EVENT,
		EVENT_STORY,
		EVENT_CHALLENGE,
		EVENT_QUEST,
		EVENT_DROP,
		EVENT_RAID,
		EVENT_RUSH,
		EVENT_RACE,
		EVENT_PVP,
		EVENT_NOBORI,
		EVENT_RANKING,
		EVENT_COOP,
		NEW_CHALLENGE
	}

	/// <summary>
	/// Kind of a numeric id (see DataStruct.IDTypeUtility).
	/// </summary>
	public static DataStruct.IDType GetIDType(this int id)
	{
		return DataStruct.IDTypeUtility.GetIDType(id);
	}

	/// <summary>
	/// Kind of the card got, by its base id.
	/// </summary>
	public static DataStruct.IDType GetIDType(this SSvGetCard card)
	{
		return DataStruct.IDTypeUtility.GetIDType(card.bid);
	}

	/// <summary>
	/// Kind of the picked-up prize, by its item id.
	/// </summary>
	public static DataStruct.IDType GetIDType(this SSvGachaPickup pickup)
	{
		return DataStruct.IDTypeUtility.GetIDType(pickup.bid);
	}

	/// <summary>
	/// Kind of the unit of a draw rate entry, by its id.
	/// </summary>
	public static DataStruct.IDType GetIDType(this SSvUnitProb unit)
	{
		return DataStruct.IDTypeUtility.GetIDType(unit.id);
	}

	/// <summary>
	/// The kind of specific ability shown now.
	/// </summary>
	public static SpecificAbilityType SpecificType = SpecificAbilityType.Normal;
}

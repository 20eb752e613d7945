/// <summary>
/// Specific (event) abilities: the abilities a unit has in its special slots (skl_sp1..8) whose
/// condition is an event's (damage up in a specific event, the defence, raid and kourin bonuses;
/// the condition value is the event id), and whether the event is held now
/// (EventContext.EventIDList).
/// </summary>
public static partial class StructDefExtentions
{
	/// <summary>
	/// The condition is an event's: its cond1_val names the event.
	/// </summary>
	private static bool IsEventCondition(int cond_type)
	{
		switch (cond_type)
		{
		case GameDef.ABILITY_TYPE_DAMAGE_UP_SPECIFIC_EVENT:
		case GameDef.ABILITY_TYPE_TOUHA_BONUS:
		case GameDef.ABILITY_TYPE_RAID_BONUS:
		case GameDef.ABILITY_TYPE_KOURIN_BONUS:
			return true;
		}
		return false;
	}

	/// <summary>
	/// An event ability of an event held now.
	/// </summary>
	public static bool IsSpecificAbilitySkill(this SSvSkillUnitBaseData skill)
	{
		return skill != null && IsEventCondition(skill.cond1_type) && EventContext.EventIDList.Contains((int)skill.cond1_val);
	}

	/// <summary>
	/// The unit's special slots that count for the kind: the normal skill table for Normal, the
	/// arena table for VS, both for ALL; none for NONE and CANNOT.
	/// </summary>
	private static System.Collections.Generic.List<SSvSkillUnitBaseData> GetSpecialSlotSkills(SSvUnitBaseData unit, SpecificAbilityType type)
	{
		System.Collections.Generic.List<SSvSkillUnitBaseData> list = new System.Collections.Generic.List<SSvSkillUnitBaseData>();
		if (unit == null)
		{
			return list;
		}
		bool normal = type == SpecificAbilityType.Normal || type == SpecificAbilityType.ALL;
		bool vs = type == SpecificAbilityType.VS || type == SpecificAbilityType.ALL;
		int[] ids = new int[] { unit.skl_sp1, unit.skl_sp2, unit.skl_sp3, unit.skl_sp4, unit.skl_sp5, unit.skl_sp6, unit.skl_sp7, unit.skl_sp8 };
		foreach (int id in ids)
		{
			if (id < 1)
			{
				continue;
			}
			SSvSkillUnitBaseData skill = normal ? DataContext.GetSkillUnitBaseData(id) : null;
			if (skill == null && vs)
			{
				skill = DataContext.GetSkillUnitArenaBaseData(id);
			}
			if (skill != null)
			{
				list.Add(skill);
			}
		}
		return list;
	}

	/// <summary>
	/// The event id of the unit's first event ability of the kind, held now or not; 0 when it has
	/// none.
	/// </summary>
	public static int HasSpecificAbility(this SSvUnitBaseData unit, SpecificAbilityType type)
	{
		foreach (SSvSkillUnitBaseData skill in GetSpecialSlotSkills(unit, type))
		{
			if (IsEventCondition(skill.cond1_type))
			{
				return (int)skill.cond1_val;
			}
		}
		return 0;
	}

	/// <summary>
	/// The unit has an event ability of the kind (any kind when none is named) for an event held
	/// now.
	/// </summary>
	public static bool IsSpecificAbility(this SSvUnitBaseData unit, SpecificAbilityType type = SpecificAbilityType.ALL)
	{
		foreach (SSvSkillUnitBaseData skill in GetSpecialSlotSkills(unit, type))
		{
			if (skill.IsSpecificAbilitySkill())
			{
				return true;
			}
		}
		return false;
	}
}

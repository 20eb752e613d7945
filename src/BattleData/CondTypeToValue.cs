using System.Collections.Generic;

namespace BattleData
{
	/// <summary>
	/// Lookup of the values of a skill data row by condition type (the cond*_type / cond*_val pairs,
	/// GameDef's ABILITY_TYPE_* numbers). The data sends every value as a number; the condition type
	/// says how it is read: a count, id, job, title, stage or field as an int, an attribute as a
	/// string, anything else (HP ratios, times, chances) as a float.
	/// </summary>
	public class CondTypeToValue
	{
		// Condition types whose value BattleAbility, AbilityManager and PVPAdditionAbilityParam read
		// through conditionInt.
		private static readonly HashSet<int> intTypes = new HashSet<int>
		{
			9, 10, 11, 12, 13, 14, 15, 16, 17, 27, 28, 44, 45, 46, 47, 48, 49, 72, 75, 88, 89,
			92, 93, 94, 95, 96, 97, 112, 113, 114, 115, 117, 120, 126, 131, 136, 141, 142, 146,
			148, 155, 156, 157, 158, 159, 160, 161, 162, 169,
		};

		// Condition types whose value is read through conditionString (attributes).
		private static readonly HashSet<int> stringTypes = new HashSet<int> { 30, 78 };

		private Dictionary<int, float> values = new Dictionary<int, float>();

		public CondTypeToValue(int[] condTypes, float[] condValues, string errorPrefix)
		{
			BattleDataCheck.SameIDCheck(condTypes, errorPrefix);
			for (int i = 0; i < condTypes.Length && i < condValues.Length; i++)
			{
				if (!values.ContainsKey(condTypes[i]))
				{
					values[condTypes[i]] = condValues[i];
				}
			}
		}

		public bool intCheck(int condType)
		{
			return values.ContainsKey(condType) && intTypes.Contains(condType);
		}

		public bool floatCheck(int condType)
		{
			return values.ContainsKey(condType) && !intTypes.Contains(condType) && !stringTypes.Contains(condType);
		}

		public bool stringCheck(int condType)
		{
			return values.ContainsKey(condType) && stringTypes.Contains(condType);
		}

		public int GetInt(int condType)
		{
			return (int)GetFloat(condType);
		}

		public float GetFloat(int condType)
		{
			float value;
			return values.TryGetValue(condType, out value) ? value : 0.0f;
		}

		public string GetString(int condType)
		{
			return GetInt(condType).ToString();
		}
	}
}

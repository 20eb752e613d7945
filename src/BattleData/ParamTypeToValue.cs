using System.Collections.Generic;

namespace BattleData
{
	/// <summary>
	/// Lookup of the values of a skill data row by parameter type (the prm*_type / prm*_val pairs).
	/// A type of 0 or below is an unused slot; a type not in the row reads as 0. A type given twice
	/// is reported through BattleDataCheck and its first value is kept.
	/// </summary>
	public class ParamTypeToValue
	{
		private Dictionary<int, float> values = new Dictionary<int, float>();

		public ParamTypeToValue(int[] paramTypes, float[] paramValues, string errorPrefix)
		{
			BattleDataCheck.SameIDCheck(paramTypes, errorPrefix);
			for (int i = 0; i < paramTypes.Length && i < paramValues.Length; i++)
			{
				Add(paramTypes[i], paramValues[i]);
			}
		}

		public ParamTypeToValue(int paramType, float paramValue, string errorPrefix)
		{
			Add(paramType, paramValue);
		}

		private void Add(int paramType, float paramValue)
		{
			if (paramType <= 0 || values.ContainsKey(paramType))
			{
				return;
			}
			values[paramType] = paramValue;
		}

		public int GetInt(int paramType)
		{
			return (int)GetFloat(paramType);
		}

		public float GetFloat(int paramType)
		{
			float value;
			return values.TryGetValue(paramType, out value) ? value : 0.0f;
		}
	}
}

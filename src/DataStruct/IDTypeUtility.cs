/*
 * Classifies an integer id by its decimal digit count and then its leading digit. GetIDType picks
 * a per-length table from the digit count. That table maps the first character to an IDType.
 * IDCheck compares that result with an expected type and treats zero as a special case. For
 * example, 15100001 has 8 digits and starts with '1', giving Unit, while 10000 has 5 digits and
 * gives Unknown because no table covers that length.
 */
namespace DataStruct
{
	public static class IDTypeUtility
	{
		public static IDType GetIDType(int id)
		{
			// Negative ids are rejected before formatting, so a leading '-' never reaches the
			// tables.
			if (id < 0)
			{
				return IDType.Unknown;
			}
			string text = id.ToString();
			IDType result = IDType.Unknown;
			// Only lengths 4, 6, 7, 8 and 9 have tables; 0 ("0", length 1) and every other length
			// stay Unknown.
			switch (text.Length)
			{
			case 4:
				result = IDTypeUtility.digit4(text);
				break;
			case 6:
				result = IDTypeUtility.digit6(text);
				break;
			case 7:
				result = IDTypeUtility.digit7(text);
				break;
			case 8:
				result = IDTypeUtility.digit8(text);
				break;
			case 9:
				result = IDTypeUtility.digit9(text);
				break;
			}
			return result;
		}

		/// <summary>
		/// Ordinary check; it forwards with battleLog false.
		/// </summary>
		public static bool IDCheck(int id, IDType idType, string errorPrefix, bool zeroWarn = false)
		{
			return IDTypeUtility.IDCheck(id, idType, errorPrefix, zeroWarn, false);
		}

		/// <summary>
		/// Same check as IDCheck, but forwarded with battleLog true.
		/// </summary>
		public static bool IDCheckBattle(int id, IDType idType, string errorPrefix, bool zeroWarn = false)
		{
			return IDTypeUtility.IDCheck(id, idType, errorPrefix, zeroWarn, true);
		}

		public static bool IDCheck(int id, IDType idType, string errorPrefix, bool zeroWarn, bool battleLog)
		{
			// Zero passes unless zeroWarn is set, so an optional id left at 0 is accepted by
			// default.
			if (id == 0)
			{
				return !zeroWarn;
			}
			if (IDTypeUtility.GetIDType(id) != idType)
			{
				return false;
			}
			return true;
		}

		private static IDType digit9(string idString)
		{
			if (idString.Length < 9)
			{
				return IDType.Unknown;
			}
			// Among 9-digit ids, only a leading '6' is recognised, as Prefab.
			char c = idString[0];
			if (c == '6')
			{
				return IDType.Prefab;
			}
			return IDType.Unknown;
		}

		private static IDType digit8(string idString)
		{
			if (idString.Length < 8)
			{
				return IDType.Unknown;
			}
			switch (idString[0])
			{
			// Leading digits 1, 2 and 3 all map to Unit; digits 8, 9 and 0 fall to Unknown.
			case '1':
				return IDType.Unit;
			case '2':
				return IDType.Unit;
			case '3':
				return IDType.Unit;
			case '4':
				return IDType.Captain;
			case '5':
				return IDType.Support;
			case '6':
				return IDType.Reinforce;
			case '7':
				return IDType.PilotElement;
			default:
				return IDType.Unknown;
			}
		}

		private static IDType digit7(string idString)
		{
			if (idString.Length < 7)
			{
				return IDType.Unknown;
			}
			switch (idString[0])
			{
			case '1':
				return IDType.Weapon;
			case '2':
				return IDType.Material;
			case '3':
				return IDType.PowerUpParts;
			default:
				return IDType.Unknown;
			}
		}

		private static IDType digit6(string idString)
		{
			if (idString.Length < 6)
			{
				return IDType.Unknown;
			}
			switch (idString[0])
			{
			case '1':
				return IDType.PilotMind;
			case '2':
				return IDType.PilotAbility;
			case '3':
				return IDType.LeaderSkill;
			case '4':
				return IDType.Finish;
			case '5':
				return IDType.MachineAbility;
			case '6':
				return IDType.CaptainSkill;
			case '7':
				return IDType.SupportAbility;
			case '8':
				return IDType.MapchipKind;
			default:
				return IDType.Unknown;
			}
		}

		private static IDType digit4(string idString)
		{
			if (idString.Length < 4)
			{
				return IDType.Unknown;
			}
			switch (idString[0])
			{
			case '1':
				return IDType.FullCustomBonus;
			case '2':
				return IDType.UnitAttribute;
			case '3':
				return IDType.Stage;
			case '4':
				return IDType.MapchipSet;
			default:
				return IDType.Unknown;
			}
		}
	}
}

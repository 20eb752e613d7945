using System.Collections.Generic;

namespace Battle.UI.Internal
{
	/// <summary>
	/// Prefab and notice text of each battle event direction.
	/// </summary>
	public static class EventDirectionTypeExtensions
	{
		private const string PrefabDirectory = "Assets/Design/Prefabs/Battle/EventDirection/";

		private static readonly Dictionary<EventDirectionType, string> PrefabNames = new Dictionary<EventDirectionType, string>()
		{
			{ EventDirectionType.Fever, "panel_event_direction_fever" },
			{ EventDirectionType.GreatFever, "panel_event_direction_great_fever" },
		};

		public static bool HasPrefab(this EventDirectionType self)
		{
			return PrefabNames.ContainsKey(self);
		}

		public static string ToPrefabPath(this EventDirectionType self)
		{
			string name;
			if (!PrefabNames.TryGetValue(self, out name))
			{
				return string.Empty;
			}
			return PrefabDirectory + name;
		}

		/// <summary>
		/// The notice text with the rate put in, as BattleSkipFeverHit shows it.
		/// </summary>
		public static string ToFeverMessage(this EventDirectionType self, float feverRate)
		{
			if (self == EventDirectionType.GreatFever)
			{
				return string.Format(Localization.Get("BATTLE_EVENT_DIRECTION_GREAT_FEVER"), feverRate);
			}
			return string.Format(Localization.Get("BATTLE_EVENT_DIRECTION_FEVER"), feverRate);
		}
	}
}

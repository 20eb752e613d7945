using MiniJSON;
using UnityEngine;

namespace BattleData
{
	/// <summary>
	/// Reads the JSON text resources that hold fixed battle data (the tutorial battles and arena
	/// parties) into the server record types. A missing resource gives null.
	/// </summary>
	public class BattleDataParseHelper
	{
		public SSvEnemyWave[] ParseSSvEnemyWaveArray(string path)
		{
			return ParseArray<SSvEnemyWave>(path);
		}

		public SSvEnemyDrop[] ParseSSvEnemyDropArray(string path)
		{
			return ParseArray<SSvEnemyDrop>(path);
		}

		public SSvDramaBaseData[] ParseSSvDramaBaseData(string path)
		{
			return ParseArray<SSvDramaBaseData>(path);
		}

		public SSvUnitParty ParseSSvUnitParty(string path)
		{
			return ParseObject(path, new SSvUnitParty());
		}

		public SSvUnit ParseSSvUnit(string path)
		{
			return ParseObject(path, new SSvUnit());
		}

		private static string LoadText(string path)
		{
			TextAsset ta = ResourceLoader.Instantiate(path) as TextAsset;
			return ta != null ? ta.text : string.Empty;
		}

		private static T[] ParseArray<T>(string path)
		{
			string str = LoadText(path);
			if (str == string.Empty)
			{
				return null;
			}
			return Json.ToObjectArray<T[]>(Json.Deserialize(str));
		}

		private static T ParseObject<T>(string path, T output) where T : class
		{
			string str = LoadText(path);
			if (str == string.Empty)
			{
				return null;
			}
			Json.ToObject(output, Json.Deserialize(str));
			return output;
		}
	}
}

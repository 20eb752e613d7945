// Stand-in for Unity's UnityEngine.PlayerPrefs: int, float and string values by key, kept in the
// file PlayerPrefs.json under Application.persistentDataPath (written on every change and on Save,
// read again when that folder changes).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
	/// <summary>
	/// Holds the values in one cached store with a dictionary per value type, loaded on first use
	/// and again whenever the computed file path changes; each setter first removes the key from
	/// all three dictionaries, so a key holds only one type at a time.
	/// </summary>
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		private static Store s_Store;
		private static string s_File;

		private static Store Current()
		{
			string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
			if (s_Store == null || s_File != file)
			{
				s_File = file;
				s_Store = null;
				if (File.Exists(file))
				{
					s_Store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(file));
				}
				if (s_Store == null)
				{
					s_Store = new Store();
				}
			}
			return s_Store;
		}

		private static void Remove(Store store, string key)
		{
			store.ints.Remove(key);
			store.floats.Remove(key);
			store.strings.Remove(key);
		}

		public static void SetInt(string key, int value)
		{
			Store store = Current();
			Remove(store, key);
			store.ints[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			Store store = Current();
			Remove(store, key);
			store.floats[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Store store = Current();
			Remove(store, key);
			store.strings[key] = value ?? string.Empty;
			Save();
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Current().ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			float value;
			return Current().floats.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Current().strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static bool HasKey(string key)
		{
			Store store = Current();
			return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Remove(Current(), key);
			Save();
		}

		public static void DeleteAll()
		{
			Store store = Current();
			store.ints.Clear();
			store.floats.Clear();
			store.strings.Clear();
			Save();
		}

		public static void Save()
		{
			Store store = Current();
			Directory.CreateDirectory(Path.GetDirectoryName(s_File));
			File.WriteAllText(s_File, JsonConvert.SerializeObject(store, Formatting.Indented));
		}
	}
}

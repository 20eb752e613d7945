/*
 * AddSafely adds only when the key is absent, never overwriting, and reports whether it added.
 * GetSafely returns the stored value or the given default, which is default(TValue) if none is
 * given.
 */
using System.Collections.Generic;

public static class DictionaryExtensions
{
	public static bool AddSafely<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, TValue value)
	{
		if (self.ContainsKey(key))
		{
			return false;
		}

		self.Add(key, value);
		return true;
	}

	public static TValue GetSafely<TKey, TValue>(this IDictionary<TKey, TValue> self, TKey key, TValue defaultValue = default(TValue))
	{
		if (self.ContainsKey(key))
		{
			return self[key];
		}

		return defaultValue;
	}
}

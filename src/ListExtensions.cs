/*
 * Adds only non-null values not already in the list: AddSafely returns whether it added, and
 * AddRangeSafely applies it per item, ignoring a null collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class ListExtensions
{
	public static bool AddSafely<TValue>(this IList<TValue> self, TValue value)
	{
		if(value != null && !self.Contains(value))
		{
			self.Add(value);
			return true;
		}
		return false;
	}
	
	public static void AddRangeSafely<TValue>(this IList<TValue> self, IEnumerable<TValue> collection)
	{
		if(collection != null)
		{
			foreach(var item in collection)
			{
				self.AddSafely(item);
			}
		}
	}
}

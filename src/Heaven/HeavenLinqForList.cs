/*
 * List-only versions of common LINQ queries, each built on a List method or ForEach; Where and
 * Select build new lists at once rather than lazy sequences.
 */
using System;
using System.Collections.Generic;

namespace Heaven
{
	namespace Linq
	{
		public static class HeavenLinqForList
		{
			/// <summary>
			/// The start value acts as a floor: an empty list returns Int32.MinValue, {3, 7}
			/// returns 7, and {3, 7} with startMax 10 returns 10.
			/// </summary>
			public static int Max(this List<int> source, int startMax = Int32.MinValue)
			{
				source.ForEach(item =>
				{
					if (item > startMax) startMax = item;
				});

				return startMax;
			}

			/// <summary>
			/// Same for the minimum: an empty list returns the start value, which is Int32.MaxValue
			/// by default.
			/// </summary>
			public static int Min(this List<int> source, int startMin = Int32.MaxValue)
			{
				source.ForEach(item =>
				{
					if (item < startMin) startMin = item;
				});

				return startMin;
			}

			/// <summary>
			/// Single.MinValue is the most negative float; NaN items never win a comparison and are
			/// skipped.
			/// </summary>
			public static float Max(this List<float> source, float startMax = Single.MinValue)
			{
				source.ForEach(item =>
				{
					if (item > startMax) startMax = item;
				});

				return startMax;
			}

			public static float Min(this List<float> source, float startMin = Single.MaxValue)
			{
				source.ForEach(item =>
				{
					if (item < startMin) startMin = item;
				});

				return startMin;
			}

			/// <summary>
			/// TrueForAll returns true for an empty list.
			/// </summary>
			public static bool All<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				return source.TrueForAll(predicate);
			}

			public static bool Any<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				return source.Exists(predicate);
			}

			public static int Count<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				var count = 0;

				source.ForEach(item =>
				{
					if (predicate(item)) count += 1;
				});

				return count;
			}

			/// <summary>
			/// Returns default(TSource), null for reference types, when nothing matches.
			/// </summary>
			public static TSource FirstOrDefault<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				return source.Find(predicate);
			}

			public static TSource LastOrDefault<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				return source.FindLast(predicate);
			}

			/// <summary>
			/// Returns -1 when nothing matches.
			/// </summary>
			public static int FirstIndex<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				return source.FindIndex(predicate);
			}

			public static int LastIndex<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				return source.FindLastIndex(predicate);
			}

			public static void ForEach<TSource>(this List<TSource> source, Action<TSource, int> action)
			{
				// The lambda captures index, so the action gets 0, 1, 2 and so on in list order.
				int index = 0;

				source.ForEach(item =>
				{
					action(item, index++);
				});
			}

			public static List<TSource> Where<TSource>(this List<TSource> source, Predicate<TSource> predicate)
			{
				return source.FindAll(predicate);
			}

			public static List<TDest> Select<TSource, TDest>(this List<TSource> source, Converter<TSource, TDest> converter)
			{
				return source.ConvertAll<TDest>(converter);
			}
		}
	}
}

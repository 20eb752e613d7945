using System;

namespace Heaven
{
	namespace Linq
	{
		/// <summary>
		/// The array counterparts of HeavenLinqForList.
		/// </summary>
		public static partial class HeavenLinqForArray
		{
			/// <summary>
			/// True for a null array as well as for an empty one.
			/// </summary>
			public static bool IsNullOrEmpty<TSource>(this TSource[] source)
			{
				return source == null || source.Length == 0;
			}

			/// <summary>
			/// Returns -1 when nothing matches.
			/// </summary>
			public static int FirstIndex<TSource>(this TSource[] source, Predicate<TSource> predicate)
			{
				return Array.FindIndex(source, predicate);
			}

			public static int LastIndex<TSource>(this TSource[] source, Predicate<TSource> predicate)
			{
				return Array.FindLastIndex(source, predicate);
			}

			/// <summary>
			/// Always a new array, even when every item matches.
			/// </summary>
			public static TSource[] Where<TSource>(this TSource[] source, Predicate<TSource> predicate)
			{
				return Array.FindAll(source, predicate);
			}
		}
	}
}

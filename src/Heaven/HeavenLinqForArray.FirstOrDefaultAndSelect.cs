/*
 * Extension methods that let arrays use FirstOrDefault and Select, passing straight through to
 * Array.Find and Array.ConvertAll.
 */
using System;

namespace Heaven
{
	namespace Linq
	{
		/// <summary>
		/// The array counterparts of HeavenLinqForList.FirstOrDefault and Select.
		/// </summary>
		public static partial class HeavenLinqForArray
		{
			public static TSource FirstOrDefault<TSource>(this TSource[] source, Predicate<TSource> predicate)
			{
				// Gives default(TSource) when no item matches, such as null for a class type.
				return Array.Find(source, predicate);
			}

			public static TDest[] Select<TSource, TDest>(this TSource[] source, Converter<TSource, TDest> converter)
			{
				return Array.ConvertAll<TSource, TDest>(source, converter);
			}
		}
	}
}

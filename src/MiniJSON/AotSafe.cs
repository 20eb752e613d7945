/*
 * Runs an action over each element of an object through a reflected, non-generic GetEnumerator
 * call instead of a foreach loop. Each element is cast to the caller's type T before the action
 * runs. The enumerator is disposed afterwards when it supports IDisposable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq.Expressions;

using System.Reflection;
using System.Reflection.Emit;
using System.Linq;

namespace MiniJSON
{
	//------------------------------------------------------------------------------
	// AOT対応のリフレクションユーティリティクラス
	// iPhone実機上のC#オンザフライコード生成不能制限を回避
	//------------------------------------------------------------------------------
	public class AotSafe
	{

		//------------------------------------------------------------------------------
		// コレクション要素繰り返し処理
		//------------------------------------------------------------------------------
		public static void ForEach<T>(object enumerable, Action<T> action)
		{
			// A null collection is a no-op: the action is never called.
			if (enumerable == null)
				return;

			// The filter keeps only the non-generic IEnumerable interface. For a List<int>, the
			// IEnumerable<int> interface is skipped, so GetEnumerator below resolves to the
			// non-generic method.
			Type type = enumerable.GetType()
				.GetInterfaces()
				.Where(x => !x.IsGenericType && x == typeof(System.Collections.IEnumerable))
					.First();
			if (type == null)
				throw new ArgumentException("Object does not implement IEnumerable interface", "enumerable");

			// foreachでの繰り返しはクラス内部でIEnumerableにキャストして実装されているようで実機上ではAOTエラーになった
			var enummeratorInfo = type.GetMethod("GetEnumerator"); // これだと通る
			if (enummeratorInfo == null)
				throw new InvalidOperationException("Failed to get 'GetEnumberator()' method info from IEnumerable type");

			System.Collections.IEnumerator enumerator = null;
			try
			{
				// Each Current is cast to T, so an element of another type throws
				// InvalidCastException partway through the loop.
				enumerator = (System.Collections.IEnumerator)enummeratorInfo.Invoke(enumerable, null);
				if (enumerator != null)
				{
					while (enumerator.MoveNext())
					{
						action((T)enumerator.Current);
					} // while
				}
				else
				{
				}
			}
			finally
			{
				// Because this runs in finally, the enumerator is disposed even when the action
				// throws.
				var disposable = (enumerator as IDisposable);
				if (disposable != null) disposable.Dispose();
			}
		} // ForEach
	} // class AotSafe
} // namespace MiniJSON

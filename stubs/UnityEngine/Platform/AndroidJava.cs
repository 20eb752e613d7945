// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: calls into the Android Java runtime.
// No Java runtime is here, so every call is inert and answers "not there": a call returns nothing
// (false, 0), a static field reads as its type's default, a Java string is empty, and a Java object
// asked for is an inert one of these, whose calls answer the same.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return NotThere<ReturnType>();
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			return NotThere<ReturnType>();
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return NotThere<FieldType>();
		}

		private static T NotThere<T>()
		{
			if (typeof(T) == typeof(string))
			{
				return (T)(object)string.Empty;
			}
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
		}
	}
}

// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: calls into the Android Java runtime.
// No Java runtime is here, so every call is inert and answers "not there": a call returns nothing
// (false, 0), a static field reads as its type's default, a Java string is empty, and a Java object
// asked for is an inert one of these, whose calls answer the same. Only the device's ids answer:
// getUUID the device's own id (made once, kept in the file device_uuid under
// Application.persistentDataPath) and getRandomUUID a new random id at each call. The static calls of
// the billing plug-in's class (AndroidIapStore.JavaClass) go to its stand-in, stubs/AndroidIap.
using System;
using System.IO;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected string className;

		public void Call(string methodName, params object[] args)
		{
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			if (typeof(ReturnType) == typeof(string) && (methodName == "getUUID" || methodName == "getRandomUUID"))
			{
				return (ReturnType)(object)(methodName == "getUUID" ? DeviceUuid() : Guid.NewGuid().ToString());
			}
			return NotThere<ReturnType>();
		}

		public void CallStatic(string methodName, params object[] args)
		{
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			object answer = className == AndroidIapStore.JavaClass ? AndroidIapStore.CallStatic(methodName, args) : null;
			return answer is ReturnType ? (ReturnType)answer : NotThere<ReturnType>();
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			return NotThere<FieldType>();
		}

		private static string DeviceUuid()
		{
			string file = Path.Combine(Application.persistentDataPath, "device_uuid");
			if (!File.Exists(file))
			{
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(file, Guid.NewGuid().ToString());
			}
			return File.ReadAllText(file);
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
			this.className = className;
		}
	}
}

// Stand-in for Unity's UnityEngine.Debug: log lines go to standard error.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(Text(message));
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + Text(message));
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + Text(message));
		}

		// Used by the engine for exceptions thrown by the game's messages and coroutines.
		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
		}

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}

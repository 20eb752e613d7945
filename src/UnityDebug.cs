using UnityEngine;

/// <summary>
/// The game's own logging front for Unity's Debug: each call passes the message on to it.
/// </summary>
public static class UnityDebug
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}
}

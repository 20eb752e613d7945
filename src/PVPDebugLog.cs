using System.Text;
using UnityEngine;

/// <summary>
/// Log of one PvP battle's actions for debugging: Begin opens it for a user and side, Log adds
/// lines while it is open, End writes it out (Debug.Log) and closes it.
/// </summary>
public static class PVPDebugLog
{
	private static StringBuilder log = null;

	public static void Begin(string userName, string side)
	{
		log = new StringBuilder();
		log.AppendFormat("PVP battle log: {0} ({1})", userName, side);
		log.AppendLine();
	}

	public static void Log(string message)
	{
		if (log == null)
		{
			return;
		}
		log.AppendLine(message);
	}

	public static void End()
	{
		if (log == null)
		{
			return;
		}
		Debug.Log(log.ToString());
		log = null;
	}
}

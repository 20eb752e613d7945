/// <summary>
/// Stores and reads per-device values through SystemFunction. For each push key it keeps the last
/// message ID and message time, under a fixed prefix with the enum's name appended. It also keeps
/// one event ID under a single key. Entries that were never saved load as 0 or as an empty string.
/// </summary>
public static class LocalPushContext
{
	private const string PUSH_MESSAGE_ID_SAVE_KEY = "LOCAL_PUSH_PREVIOUSE_MESS_ID_";

	private const string PUSH_MESSAGE_TIME_SAVE_KEY = "LOCAL_PUSH_PREVIOUSE_MESS_TIME";

	private const string PUSH_GEKITAI_EVENT_ID_SAVE_KEY = "PUSH_GEKITAI_EVENT_ID_SAVE_KEY";

	public static void SaveMessageID(LocalPushManager.PUSH_KEY _key, int _message_id)
	{
		SystemFunction.SaveLocalInt("LOCAL_PUSH_PREVIOUSE_MESS_ID_" + _key, _message_id);
	}

	public static int LoadMessageID(LocalPushManager.PUSH_KEY _key)
	{
		return SystemFunction.LoadLocalInt("LOCAL_PUSH_PREVIOUSE_MESS_ID_" + _key, 0);
	}

	public static void SaveMessageTime(LocalPushManager.PUSH_KEY _key, string _message_time)
	{
		SystemFunction.SaveLocalString("LOCAL_PUSH_PREVIOUSE_MESS_TIME" + _key, _message_time);
	}

	public static string LoadMessageTime(LocalPushManager.PUSH_KEY _key)
	{
		return SystemFunction.LoadLocalString("LOCAL_PUSH_PREVIOUSE_MESS_TIME" + _key, "");
	}

	public static void SaveGekitaiEventID(int event_id)
	{
		SystemFunction.SaveLocalInt("PUSH_GEKITAI_EVENT_ID_SAVE_KEY", event_id);
	}

	public static int LoadGekitaiEventID()
	{
		return SystemFunction.LoadLocalInt("PUSH_GEKITAI_EVENT_ID_SAVE_KEY", 0);
	}
}

/// <summary>
/// システムオプションの定義
/// </summary>
public class SystemOptionsManager
{
	/// <summary>
	/// Push notification settings, by the number the option string sent to the server carries
	/// ("number,value" pairs joined with ':'). SLOW_ATTACK is no longer offered and is always
	/// sent as 0.
	/// </summary>
	public enum PUSH_SETTING
	{
		PUSH_SET_AP,
		PUSH_SET_BP,
		PUSH_SET_FRIEND,
		PUSH_SET_SLOW_ATTACK,
		PUSH_SET_EN,
		PUSH_SET_MP,
		PUSH_SET_DEFEAT,
	}
}

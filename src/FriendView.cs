using UnityEngine;

/// <summary>
/// View of the friend screen: its tabs and the kinds of information its rows show.
/// </summary>
public class FriendView : MonoBehaviour
{
	public enum TabType
	{
		Friend,
		Notification,
		Profile,
		MainUnit,
		GuildFollowList
	}

	/// <summary>
	/// What a friend row shows: parameters, skills or player data.
	/// </summary>
	public enum ShowInfoType
	{
		Param,
		Skill,
		PlayerData
	}

	/// <summary>
	/// What a guild row shows: parameters or details.
	/// </summary>
	public enum ShowGuildInfoType
	{
		Param,
		Detail
	}
}

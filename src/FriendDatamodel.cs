using System;
using System.Collections.Generic;

/// <summary>
/// Data of the friend screen, and its requests to the server.
/// </summary>
public class FriendDatamodel : ConnectBase
{
	/// <summary>
	/// Looks the player up by friend code. onFinished gets the success, the searcher's own code,
	/// whether the player found is already a friend (1) and the player found.
	/// </summary>
	public bool SeachFriend(Action<bool, int, int, SSvFriendList> onFinished, int code)
	{
		return Request(GameFriendSearchRequest.Create(code), delegate(bool success, ServerWebResponse res)
		{
			GameFriendSearchResponse response = res as GameFriendSearchResponse;
			if (onFinished != null)
			{
				if (success && response != null)
				{
					onFinished(true, response.my_code, response.is_friend, response.friend);
				}
				else
				{
					onFinished(false, 0, 0, null);
				}
			}
		});
	}

	/// <summary>
	/// Sends a friend request to the player user_id; onSuccess runs when the server accepted it.
	/// </summary>
	public bool FriendRequest(int user_id, Action onSuccess)
	{
		return Request(GameFriendOfferRequest.Create(new int[] { user_id }), delegate(bool success, ServerWebResponse res)
		{
			if (success && onSuccess != null)
			{
				onSuccess();
			}
		});
	}
	/// <summary>
	/// The player's friends, newest reply first as the server sends them.
	/// </summary>
	public List<SSvFriendList> FriendList = new List<SSvFriendList>();

	/// <summary>
	/// The friend requests the player has received, and the ids of the new ones among them.
	/// </summary>
	public List<SSvFriendList> NotificationList = new List<SSvFriendList>();
	public List<int> NotificationNewFriendList = new List<int>();

	/// <summary>
	/// The player's own friend code and the number of emblems not yet seen.
	/// </summary>
	public int MyCode;
	public int NewEmblemNum;

	/// <summary>
	/// The guilds the player follows, as the last follow list reply gave them.
	/// </summary>
	public GameGuildFollowListResponse ResGuildFollowList;

	public bool GetFriendList(Action<bool, List<SSvFriendList>> onFinished)
	{
		return Request(GameFriendListRequest.Create(), delegate(bool success, ServerWebResponse res)
		{
			GameFriendListResponse response = res as GameFriendListResponse;
			if (success && response != null)
			{
				FriendList = response.list != null ? new List<SSvFriendList>(response.list) : new List<SSvFriendList>();
				MyCode = response.my_code;
				NewEmblemNum = response.e_new_cnt;
			}
			if (onFinished != null)
			{
				onFinished(success, FriendList);
			}
		});
	}

	public bool GetNotificationList(Action<bool, List<SSvFriendList>, List<int>> onFinished)
	{
		return Request(GameFriendOfferedRequest.Create(), delegate(bool success, ServerWebResponse res)
		{
			GameFriendOfferedResponse response = res as GameFriendOfferedResponse;
			if (success && response != null)
			{
				NotificationList = response.list != null ? new List<SSvFriendList>(response.list) : new List<SSvFriendList>();
				NotificationNewFriendList = response.new_friends != null ? new List<int>(response.new_friends) : new List<int>();
			}
			if (onFinished != null)
			{
				onFinished(success, NotificationList, NotificationNewFriendList);
			}
		});
	}

	/// <summary>
	/// Accepts every received request; the second value is false when the server took fewer new
	/// friends than there were requests.
	/// </summary>
	public bool NotificationAllAccept(Action<bool, bool> onFinished)
	{
		return Request(GameFriendAcceptAllRequest.Create(), delegate(bool success, ServerWebResponse res)
		{
			GameFriendAcceptAllResponse response = res as GameFriendAcceptAllResponse;
			bool all = success && response != null && response.new_friend_cnt >= response.req_cnt;
			if (success && response != null)
			{
				// The accepted requests move to the friends; those the server left (ignore_ids) stay.
				Predicate<SSvFriendList> accepted = t => response.ignore_ids == null || Array.IndexOf(response.ignore_ids, t.user_id) < 0;
				FriendList.AddRange(NotificationList.FindAll(accepted));
				NotificationList.RemoveAll(accepted);
			}
			if (onFinished != null)
			{
				onFinished(success, all);
			}
		});
	}

	public bool NotificationAllRemove(Action<bool> onFinished)
	{
		return Request(GameFriendRemoveAllOfferRequest.Create(), delegate(bool success, ServerWebResponse res)
		{
			if (onFinished != null)
			{
				onFinished(success);
			}
		});
	}

	public bool NotificationAccept(int[] user_ids, Action<bool> onFinished)
	{
		return Request(GameFriendAcceptRequest.Create(user_ids), delegate(bool success, ServerWebResponse res)
		{
			if (onFinished != null)
			{
				onFinished(success);
			}
		});
	}

	public bool NotificationRemove(int user_id, Action<bool> onFinished)
	{
		return Request(GameFriendRemoveOfferRequest.Create(user_id), delegate(bool success, ServerWebResponse res)
		{
			if (onFinished != null)
			{
				onFinished(success);
			}
		});
	}

	/// <summary>
	/// Ends the friendship with user_id.
	/// </summary>
	public bool RemoveFriendList(int user_id, Action<bool> onFinished)
	{
		return Request(GameFriendReleaseRequest.Create(user_id), delegate(bool success, ServerWebResponse res)
		{
			if (onFinished != null)
			{
				onFinished(success);
			}
		});
	}

	public bool RequestGuildFollowList(Action<bool> onFinished)
	{
		return Request(GameGuildFollowListRequest.Create(), delegate(bool success, ServerWebResponse res)
		{
			if (success)
			{
				ResGuildFollowList = res as GameGuildFollowListResponse;
			}
			if (onFinished != null)
			{
				onFinished(success);
			}
		});
	}

	public bool RequestGuildUnfollow(Action<bool> onFinished, int guild_id)
	{
		return Request(GameGuildUnfollowRequest.Create(guild_id), delegate(bool success, ServerWebResponse res)
		{
			if (onFinished != null)
			{
				onFinished(success);
			}
		});
	}
}

/*
 * Shows the post-battle friend request panel for BattleDataManager.friend_list. Init instantiates
 * a FriendContainerView, logs the window, and stores in windowOpened the code that binds the
 * buttons, so the buttons stay inert until windowOpened is invoked. OK sends a friend offer
 * through the nested Connecter and continues via MoveNext on success. No continues at once, and
 * the info button cycles the view through three pages. OnDisable unbinds the buttons and resets
 * the page.
 */
using UnityEngine;
using System;
using Tutorial;
using Heaven;

public class PanelResultFriend : MonoBehaviour
{
	public Action windowOpened;
	public Action MoveNext;
	public UIEventListener okBtn;
	public UIEventListener noBtn;
	public UIEventListener changeInfoBtn;

	[SerializeField] GameObject friendContainerPrefab;
	[SerializeField] Transform containerLocator;

	int friendShowType;

	#region Initializer
	/// <summary>
	/// Resetting friendShowType makes the next cycle start again from the parameter page.
	/// </summary>
	void OnDisable()
	{
		okBtn.onClick = null;
		noBtn.onClick = null;
		changeInfoBtn.onClick = null;
		
		friendShowType = 0;
	}

	public void Init(Action moveNext, bool isVs = false)
	{
		MoveNext = moveNext;

		var friend = BattleDataManager.friend_list;
		// With no friend data, MoveNext is still stored, but no view is created and windowOpened
		// stays unset.
		if (friend == null)
		{
			return;
		}

		var obj = friendContainerPrefab;
		var view = SystemFunction.InstantiateRefTransform(obj, containerLocator).GetComponent<FriendContainerView>();

		if (friend.is_g_member != 0)
		{
			view.SetInfo(friend, FriendContainerView.ShowType.GUILD_PARAM, false, null, true, false, false, isVs);
		}
		else
		{
			view.SetInfo(friend, FriendContainerView.ShowType.GUEST_PARAM, false, null, true, false, false, isVs);
		}
		
		ToolLog.SetLogAction(LogActionDef.BATTLE_FRIEND_REQ_WINDOW);

		windowOpened = () =>
		{
			okBtn.onClick = (self) =>
			{
				ToolLog.SetLogAction(LogActionDef.BATTLE_FRIEND_REQ_OK);
				connecter = new Connecter();

				// During the tutorial the server call is skipped and the panel advances directly.
				if (TutorialManager.IsTutorial)
				{
					if (MoveNext != null) { MoveNext(); }
					return;
				}

				// Input is blocked while the request is in flight, so the offer cannot be sent
				// twice. The callback turns input back on.
				SystemFunction.DisableEvents(gameObject, true);
				connecter.RequestFriend(BattleDataManager.friend_list.user_id, delegate (bool success)
				{
					SystemFunction.EnableEvents(gameObject, true);
					if (success)
					{
						if (MoveNext != null) { MoveNext(); }
					}
				});
			};

			noBtn.onClick = (self) =>
			{
				// Only guild members are recorded as declined.
				if (friend.is_g_member != 0)
				{
					DataContext.AddFriendRequestNGUser(friend.user_id);
				}
				ToolLog.SetLogAction(LogActionDef.BATTLE_FRIEND_REQ_NO);
				if (MoveNext != null) { MoveNext(); }
			};

			changeInfoBtn.onClick = (self) =>
			{
				// Steps 0, 1, 2 and back to 0: parameters, skills, then player data, each in its
				// guild or guest variant.
				friendShowType = (friendShowType + 1) % 3;
				switch (friendShowType)
				{
					case 0:
						if (friend.is_g_member != 0)
						{
							view.ChangeType(FriendContainerView.ShowType.GUILD_PARAM);
						}
						else
						{
							view.ChangeType(FriendContainerView.ShowType.GUEST_PARAM);
						}
						break;

					case 1:
						if (friend.is_g_member != 0)
						{
							view.ChangeType(FriendContainerView.ShowType.GUILD_SKILL);
						}
						else
						{
							view.ChangeType(FriendContainerView.ShowType.GUEST_SKILL);
						}
						break;

					case 2:
						if (friend.is_g_member != 0)
						{
							view.ChangeType(FriendContainerView.ShowType.GUILD_PLAYERDATA);
						}
						else
						{
							view.ChangeType(FriendContainerView.ShowType.GUEST_PLAYERDATA);
						}
						break;
				}
			};
		};
		TutorialFriendReqMain.StartOperator();
	}
	#endregion

	#region connecter
	private Connecter connecter;
	public class Connecter : ConnectBase
	{
		public bool RequestFriend(int userId, Action<bool> dlg)
		{
			// The single id is wrapped in a one-element array for the request.
			return Request(GameFriendOfferRequest.Create(new int[] { userId }), delegate (bool success, ServerWebResponse response)
			{
				if (dlg != null) { dlg(true); }
			}, true, delegate (ServerWebResponse res)
			{
				return true;
			}, delegate (ServerWebResponse res)
			{
				return true;
			});
		}
	}
	#endregion
}

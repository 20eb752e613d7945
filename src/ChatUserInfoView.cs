/*
 * Popup that shows another player's profile from a friend-info response. Awake instantiates
 * objResource under rootFrinedContainer and keeps its FriendContainerView. SetUserInfo copies the
 * response into an SSvFriendList for that container, shows the friend code, and shows the
 * friend-request button only for non-friends. SetEnable locks or unlocks the window and its
 * buttons. Start plays the open sound and forwards window close and request taps to OnClosed and
 * OnClickFriendRequest.
 */
using UnityEngine;
using System;

/// <summary>
/// Chat user info view.
/// </summary>
public class ChatUserInfoView : MonoBehaviour
{
	public const string PrefabName = @"Assets/Design/MenuUI/MenuFlow/Chat/Prefab/panel_chat_user_info.prefab";
	
	public Action OnClickFriendRequest;
	public Action OnClosed;
	
	[SerializeField]
	private WindowBase windowBase;
	
	[SerializeField]
	private UIEventListener btnWindowExit;
	
	[SerializeField]
	private UIEventListener btnFriendRequest;
	
	[SerializeField]
	private UILabel textUserFriendCode;
	
	[SerializeField]
	private	GameObject objResource;
	
	[SerializeField]
	private Transform rootFrinedContainer;
	FriendContainerView friendContainer;
	
	/// <summary>
	/// Kept from the last SetUserInfo call so that SetEnable can keep the request button hidden for
	/// existing friends.
	/// </summary>
	private bool isFriend;
	
	void Awake()
	{
		GameObject factory = (GameObject)Instantiate( objResource );
		if( factory )
		{
			// The local transform is reset so the instance sits at the container's origin with
			// unit scale, whatever the prefab's own values are.
			factory.transform.parent = rootFrinedContainer;
			factory.transform.localPosition = Vector3.zero;
			factory.transform.localRotation = Quaternion.identity;
			factory.transform.localScale = Vector3.one;
			friendContainer = factory.GetComponent<FriendContainerView>();
		}
	}
	
	/// <summary>
	/// Sets the user info.
	/// </summary>
	public void SetUserInfo( GameFriendInfoResponse userInfo )
	{
		if( friendContainer )
		{
			// The response's fields are mapped one to one onto the list entry the container
			// expects. coin has no counterpart in the response and is set to 0.
			var friendList = new SSvFriendList(){
				user_id = userInfo.user_id,
				name = userInfo.name,
				rank = userInfo.rank,
				lasttime = userInfo.lasttime,
				l_bid = userInfo.l_bid,
				l_uid = userInfo.l_uid,
				l_lv = userInfo.l_lv,
				l_skill_id = userInfo.l_skill_id,
				l_skill_lv = userInfo.l_skill_lv,
				l_skl_lv_a = userInfo.l_skl_lv_a,
				l_mind_id = userInfo.l_mind_id,
				l_hp = userInfo.l_hp,
				l_atk = userInfo.l_atk,
				l_def = userInfo.l_def,
				l_agi = userInfo.l_agi,
				l_total = userInfo.l_total,
				l_mov = userInfo.l_mov,
				lb = userInfo.lb,
				fcb = userInfo.fcb,
				coin = 0,
				sup_bid = userInfo.sup_bid,
				sup_uid = userInfo.sup_uid,
				p_chip_bid = userInfo.p_chip_bid,
				kill = userInfo.kill,
				pc_personalize_id = userInfo.pc_personalize_id,
			};
			
			//  フレンド解除は無し
			friendContainer.SetInfo(
			    friendList,
			    ( userInfo.friend == 1 ) ? FriendContainerView.ShowType.FRIEND : FriendContainerView.ShowType.NOT,
			    isShowClaim : false,isShowDelete : false, isTap : false, isDrawBarHp : false, isDrawBarMind : false, isShowAP : false );
		}
		
		if( textUserFriendCode )
		{
			textUserFriendCode.text = userInfo.fcd.ToString();
		}
		
		// Any nonzero friend value counts as a friend here, while the container's FRIEND look
		// above requires exactly 1.
		isFriend = ( userInfo.friend != 0 );
		if( btnFriendRequest )
		{
			btnFriendRequest.GetComponent<NGUIWidgetSwitch>().SetActive( userInfo.friend == 0 , false );
		}
	}
	
	/// <summary>
	/// Close this instance.
	/// </summary>
	public void Close()
	{
		if( windowBase )
		{
			windowBase.Close(SECommonDef.NONE, true);
		}
	}
	
	public void SetEnable( bool isEnable )
	{
		// Locking the window goes with hiding both buttons, so no tap is taken while input is
		// disabled.
		windowBase.Locked = !isEnable;
		// isFriend is set from the last user info, so the request button stays hidden for an
		// existing friend.
		btnFriendRequest.GetComponent<NGUIWidgetSwitch>().SetActive( isEnable && !isFriend , false );
		btnWindowExit.GetComponent<NGUIWidgetSwitch>().SetActive( isEnable , false );
	}
	
	#region
	
	void Start()
	{
		SeManager.PlaySE( SECommonDef.WINDOW_OPEN, false );
		
		if( windowBase )
		{
			windowBase.ClosedDelegate = ( wb )=>{
				
				if( OnClosed != null )
				{
					OnClosed();
				}
			};
		}
		
		if( btnFriendRequest )
		{
			btnFriendRequest.onClick = ( GameObject obj )=>{
				
				if( OnClickFriendRequest != null )
				{
					OnClickFriendRequest();
				}
				
			};
		}
	}
	
	#endregion
	
	
}

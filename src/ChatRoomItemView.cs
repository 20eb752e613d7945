/*
 * One row of the chat room picker. Draw fills the channel, title and user count labels from a room
 * entry, or blanks them for null. SetBtnState shows the state object that matches the button state
 * and allows taps only in NORMAL. SetItemState shows the joined marker. Start wires the tap
 * listener so it forwards to OnClick only while the listener is enabled, so SELECTED and NOT_PRESS
 * rows never raise OnClick.
 */
using UnityEngine;
using System;

/// <summary>
/// Chat room item view.
/// </summary>
public class ChatRoomItemView : MonoBehaviour
{
	public enum BTN_STATE
	{
		NORMAL = 0,
		NOT_PRESS,
		SELECTED,
	}
	
	// 参加中ルーム用 
	public enum ITEM_STATE
	{
		NONE = 0,
		JOIN,
	}
	
	public Action OnClick;
	
	[SerializeField]
	private UIEventListener btnItem;
	
	[SerializeField]
	private UISprite sprState;
	
	[SerializeField]
	private UILabel textRoomNo;
	
	[SerializeField]
	private UILabel textRoomName;
	
	[SerializeField]
	private UILabel textRoomPlayerNum;
	
	[SerializeField]
	private GameObject [] objItemState;
	BTN_STATE btnState = BTN_STATE.NORMAL;

	/// <summary>
	/// Draw the specified room.
	/// </summary>
	public void Draw( SSvChatRoomList room )
	{
		if( null == room )
		{
			textRoomNo.text = string.Empty;
			textRoomName.text = string.Empty;
			textRoomPlayerNum.text = string.Empty;
		}
		else
		{
			// Channel 99 gets the guild label instead of a number. Any other channel, for example
			// 3, is formatted into the channel text.
			textRoomNo.text = room.chan == 99 ? Localization.Get("CHAT_GUILD_CH_TEXT") : string.Format( Localization.Get( "CHAT_SELECT_ROOM_CH_NUM" ) , room.chan );
			textRoomName.text = room.title;
			textRoomPlayerNum.text = string.Format( Localization.Get( "CHAT_SELECT_ROOM_USER_NUM" ) , room.user_num );
		}
	}
	
	/// <summary>
	/// Sets the button state.
	/// </summary>
	public void SetBtnState( BTN_STATE state )
	{
		btnState = state;
		
		// Each slot's index in objItemState matches a BTN_STATE value, so SELECTED (2) activates
		// only slot 2 and hides the rest. Null slots are skipped.
		for( int i = 0; i < objItemState.Length; i++ )
		{
			if( objItemState[ i ] ){
				objItemState[ i ].SetActive( i == (int)state );
			}
		}
		
		//  タップ可能判定、ボタンスケール調整はここに任せる
		var f = btnState == BTN_STATE.NORMAL;
		// Disabling the listener also makes the tap handler in Start return early, because that
		// handler checks btnItem.enabled.
		btnItem.enabled = f;
		btnItem.GetComponent<UIButtonScale>().enabled = f;
	}
	
	/// <summary>
	/// Sets the item state.
	/// </summary>
	public void SetItemState( ITEM_STATE state )
	{
		sprState.gameObject.SetActive( state == ITEM_STATE.JOIN );
	}
	
	#region MonoBehaviour
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		if( btnItem )
		{
			btnItem.onClick = ( GameObject go )=>{
				
				//  リストを何処をタップしても閉じないようにしたので、必要ならここで判定する
				if( !btnItem.enabled )
				{
					return;
				}
				
				if( OnClick != null ){
					OnClick();
				}
				
			};
		}
	}
	
	#endregion
}

/*
 * Dialog that lists chat rooms. SetRoomInfo clears the scroll list, loads one row per room and
 * installs a replace callback that sets up each row as it is filled. A tap on a row reports its
 * index through OnClickSelectRoom. Close asks the window to close, and Start forwards the window's
 * closed event to OnClosed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Chat select room view.
/// </summary>
public class ChatSelectRoomView : MonoBehaviour
{
	public const string PrefabName = @"Assets/Design/MenuUI/MenuFlow/Chat/Prefab/panel_chat_dialog_list.prefab";
	
	public delegate void DelegateClickSelectRoom( int index );
	public DelegateClickSelectRoom OnClickSelectRoom;
	
	public Action OnClosed;
	
	[SerializeField]
	private WindowBase windowBase;
	
	[SerializeField]
	private NGUIScrollPanel scrollList;
	
	/// <summary>
	/// Sets the room info.
	/// </summary>
	public void SetRoomInfo( List< SSvChatRoomList > roomList , int currentRoomChannel )
	{
		// A null list leaves the existing rows and replace callback in place.
		if( roomList != null )
		{
			scrollList.ClearItem();
			scrollList.StartLoad( roomList.Count );
			// The scroll panel calls this when it fills a row object, and next is the index into
			// roomList for that row.
			scrollList.ReplaceDelegate = (prev, next, go) =>
			{
				var itemView = go.GetComponent<ChatRoomItemView>();
				// The row for the current channel is shown SELECTED with the joined marker, which
				// disables its tap. Every other row is NORMAL.
				itemView.SetBtnState( ( currentRoomChannel == roomList[ next ].chan ) ? ChatRoomItemView.BTN_STATE.SELECTED : ChatRoomItemView.BTN_STATE.NORMAL );
				itemView.SetItemState( ( currentRoomChannel == roomList[ next ].chan ) ? ChatRoomItemView.ITEM_STATE.JOIN : ChatRoomItemView.ITEM_STATE.NONE );
				itemView.OnClick = ()=>{
					//  何度も選択できないように閉じる(ステートでやるなら閉じかけでこられたらうごかなくなるように。。。)
					if( !windowBase.IsClosing && !windowBase.IsOpening )
					{
						SeManager.PlaySE( SECommonDef.BUTTON_OK , false );
						OnClickSelectRoom( next );
					}
				};
				
				if( itemView )
				{
					itemView.Draw( roomList[ next ] );
				}
			};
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
	
	#region MonoBehaviour
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		if( windowBase )
		{
			windowBase.ClosedDelegate = ( wb )=>{
				
				if( OnClosed != null )
				{
					OnClosed();
				}
			};
		}
		
		
	}
	#endregion
}

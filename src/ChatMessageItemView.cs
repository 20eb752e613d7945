using UnityEngine;
using System;

/// <summary>
/// One message of the chat window's list: the speaker's name and the message. Tapping the item
/// runs OnClick.
/// </summary>
public class ChatMessageItemView : MonoBehaviour
{
	public Action OnClick;

	[SerializeField]
	private UIEventListener btnItem;

	[SerializeField]
	private UILabel txtName;

	[SerializeField]
	private UILabel txtMessage;

	/// <summary>
	/// A null message clears the item.
	/// </summary>
	public void Draw( SSvChatList msg )
	{
		if( txtName != null )
		{
			txtName.text = msg != null ? ( msg.user ?? string.Empty ) : string.Empty;
		}
		if( txtMessage != null )
		{
			txtMessage.text = msg != null ? ( msg.msg ?? string.Empty ) : string.Empty;
		}
	}

	void Start()
	{
		if( btnItem )
		{
			btnItem.onClick = ( GameObject go ) => {
				if( OnClick != null ){
					OnClick();
				}
			};
		}
	}
}

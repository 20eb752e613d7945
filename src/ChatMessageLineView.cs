using UnityEngine;

/// <summary>
/// One line of the chat ticker: the speaker's name and the message, cut to the given number of
/// characters. A null message clears the line.
/// </summary>
public class ChatMessageLineView : MonoBehaviour
{
	[SerializeField]
	private UILabel txtName;

	[SerializeField]
	private UILabel txtMessage;

	public void DrawMessage(SSvChatList msg, int size)
	{
		if (msg == null)
		{
			if (txtName != null) txtName.text = string.Empty;
			if (txtMessage != null) txtMessage.text = string.Empty;
			return;
		}
		if (txtName != null)
		{
			txtName.text = msg.user ?? string.Empty;
		}
		if (txtMessage != null)
		{
			string text = msg.msg ?? string.Empty;
			if (size > 0 && text.Length > size)
			{
				text = text.Substring(0, size) + "…";
			}
			txtMessage.text = text;
		}
	}
}

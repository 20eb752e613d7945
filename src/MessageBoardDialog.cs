/*
 * Shows a message through the Message property, which reads or writes the label text and gives
 * null when no label is assigned. Open takes a pooled group name from ModalDialog and begins and
 * ends a UIManager group under it.
 */
using UnityEngine;

/// <summary>
/// シンプルな確認ダイアログの表示
/// </summary>
public class MessageBoardDialog : ModalDialog {

	[SerializeField]
	private UILabel dispMessage;

	public string Message 
	{
		get { return dispMessage != null ? dispMessage.text : null; }
		set { if(dispMessage != null) dispMessage.text = value; }
	}

	public static MessageBoardDialog Open(string layer, string message)
    {
        MessageBoardDialog result = null;
        string groupName = ModalDialog.GetGroupName();
        UIManager.BeginGroup(groupName);
        UIManager.EndGroup();

        return result;
    }

	void Setup(string message)
    {
        this.Message = message;
    }
}

/*
 * Room entry from the chat room list. Channel 99 is shown as the guild room.
 */
using UnityEngine;

public class SSvChatRoomList
{
	public int chan;
	public int user_num;
	public string title;
}

using UnityEngine;
using Ionic.Zip;

public class SSvChatBlackList
{
	public int user_id;		// user ID
}

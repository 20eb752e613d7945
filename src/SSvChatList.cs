/// <summary>チャットの発言.</summary>
public class SSvChatList
{
	/// <summary>
	/// uid and msg_ts are longs, while user_id is an int.
	/// </summary>
	public long uid;
	public string cat;
	public int user_id;
	public string user;
	public string msg;
	public long msg_ts;
	public int msg_type;
}

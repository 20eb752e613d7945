/// <summary>
/// Holds one reinforce card's uid, bid and lock state.
/// </summary>
public class SSvReinforceCard {
	public long uid;
	public int bid;
	public byte is_lock;          // 0：非ロック状態 1：ロック状態

}

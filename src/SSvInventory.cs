/// <summary>
/// Inventory entry as sent by the server.
/// </summary>
public class SSvInventory {
	/// インベントリID
	public int		id;
	/// 所持個数
	public int		num;
	/// 期限付きフラグ（Byte）：１＝期限付き、0＝期限なし
	public byte		term_fg;
}

/// <summary>
/// 出撃駆逐艦データ
/// </summary>
public class SSvTraderShip
{
	/// <summary>
	/// Copied into the captain's bid, which selects the captain base data.
	/// </summary>
	public int id;
	public int uid;
	public int lv;
	public int ma;
	public int mb;
	public int mc;
	public int md;
}

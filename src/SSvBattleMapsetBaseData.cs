/// <summary>バトルマップセットデータ.</summary>
public class SSvBattleMapsetBaseData
{
	public int id;
	public int atlas_id;
	/// <summary>
	/// col and line are shorts, so each stays within -32768 to 32767.
	/// </summary>
	public short col;
	public short line;
	public int[] chips1;
	public int[] chips2;
	public int[] chips3;
	public int[] chips4;
}

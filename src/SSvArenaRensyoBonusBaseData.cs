/// <summary>
/// A plain server record for a win-streak bonus row. Public fields are filled after construction.
/// </summary>
public class SSvArenaRensyoBonusBaseData{
	public int     st;         //連勝数上限
	public int     ed;         //連勝数下限
	public int     hp;         //HP
	public int     atk;        //攻撃力
	public int     medal;      //回復薬指輪
	public SSvArenaRensyoBonusBaseData(){}
}

/// <summary>
/// Plain holder for one enemy drop entry; the empty constructor leaves every field at its default.
/// </summary>
public class SSvEnemyDrop{
	public int       id;
	public float     rate;
	public int       enemy;
	public int       box_type;
	public int       prize_type;
	public int       prize_id;
	public int       prize_num;
	public SSvEnemyDrop() {}
}

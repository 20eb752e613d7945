/// <summary>
/// Plain holder of four float fields, all zero until assigned.
/// </summary>
public class SSvRaidBattleParameter{
	public float     atk;
	public float     hp;
	public float     def;
	public float     agi;
	public SSvRaidBattleParameter() {}
}

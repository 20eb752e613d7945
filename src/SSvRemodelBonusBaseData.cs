/// <summary>改造ボーナスデータ.</summary>
public class SSvRemodelBonusBaseData
{
	public int id;
	public string name;
	public int type;
	/// <summary>
	/// val is a float, unlike the int id and type.
	/// </summary>
	public float val;
}

/// <summary>ユニット属性データ.</summary>
public class SSvUnitAttributeBaseData
{
	/// <summary>
	/// Only an int id and a name string, null until set.
	/// </summary>
	public int id;
	public string name;
}

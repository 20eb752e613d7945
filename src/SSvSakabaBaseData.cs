/// <summary>
/// Element of sakaba: an id, a name, open_qid and two gacha ints.
/// </summary>
public class SSvSakabaBaseData
{
	public int id;

	public string name;

	public int open_qid;

	public int gacha1;

	public int gacha2;
}

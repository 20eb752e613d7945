/// <summary>
/// Element type of GameGetBaseDataResponse.arena_parts, made only of public fields.
/// </summary>
public class SSvArenaPartsBaseData
{
	public int id;

	public string name;

	public int equip;

	public int rarity;

	public int attr;

	public int set_lv;

	public int sell_gold;
}

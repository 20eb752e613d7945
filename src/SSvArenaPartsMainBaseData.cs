/// <summary>
/// Element type of arena_parts_main: three int fields and no behaviour.
/// </summary>
public class SSvArenaPartsMainBaseData
{
	public int equip;

	public int rarity;

	public int main_type;
}

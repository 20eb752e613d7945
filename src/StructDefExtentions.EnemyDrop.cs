/// <summary>
/// Enemy drop row written out for the drop log.
/// </summary>
public static partial class StructDefExtentions
{
	public static string DebugString(this SSvEnemyDrop drop)
	{
		return "id=" + drop.id + " rate=" + drop.rate + " enemy=" + drop.enemy + " box_type=" + drop.box_type
			+ " prize_type=" + drop.prize_type + " prize_id=" + drop.prize_id + " prize_num=" + drop.prize_num;
	}
}

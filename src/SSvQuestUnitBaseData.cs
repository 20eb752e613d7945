/// <summary>
/// Carries one record as plain public fields: integer ids, a name string, and three numbered prize
/// slots of type, id and count, with no methods.
/// </summary>
public class SSvQuestUnitBaseData
{
	public int unit_id;

	public int drama_id;

	public int story_id;

	public string name;

	public int open_lv;

	public int skill_id;

	public int pickup_prize;

	public int prize_type1;

	public int prize_id1;

	public int prize_num1;

	public int prize_type2;

	public int prize_id2;

	public int prize_num2;

	public int prize_type3;

	public int prize_id3;

	public int prize_num3;
}

/// <summary>
/// Element of pilot_chip_skill, where skill_pos is a byte and so holds 0 to 255.
/// </summary>
public class SSvPilotChipSkillBaseData
{
	public int pilot_chip_id;

	public byte skill_pos;

	public int skill_id;
}

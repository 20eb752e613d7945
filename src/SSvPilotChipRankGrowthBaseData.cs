/// <summary>
/// Element of pilot_chip_rank_growth, where ranks 2 through 5 each get growth_id, bonus_type and
/// bonus_val, and rank 1 has no fields.
/// </summary>
public class SSvPilotChipRankGrowthBaseData
{
	public int id;

	public int growth_id_rank2;

	public int bonus_type_rank2;

	public int bonus_val_rank2;

	public int growth_id_rank3;

	public int bonus_type_rank3;

	public int bonus_val_rank3;

	public int growth_id_rank4;

	public int bonus_type_rank4;

	public int bonus_val_rank4;

	public int growth_id_rank5;

	public int bonus_type_rank5;

	public int bonus_val_rank5;
}

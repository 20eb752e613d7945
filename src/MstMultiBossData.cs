/// <summary>
/// Multi-battle field boss master data: the boss kinds that SSvMultiBossAppearBaseData.type holds.
/// Only the field big boss is named by the code; it is type 1 (FieldMapManager and
/// FieldMapAppearEffect treat base type 1 as the big boss).
/// </summary>
public class MstMultiBossData
{
	public enum Type
	{
		FIELD_BIG_BOSS = 1,
	}
}

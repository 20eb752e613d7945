namespace BattleData
{
	/// <summary>
	/// Fills the BattleParam of a breakable map chip: a motionless map-chip fighter whose hp is the
	/// chip's toughness.
	/// </summary>
	public class CreateDefaultBattleParam
	{
		public void SetMapChipParam(BattleParam param, int toughness)
		{
			param.moveType = MOVE_TYPE.MAP_CHIP;
			param.hp = toughness;
			param.hpMax = toughness;
			param.hpMaxStart = toughness;
		}
	}
}

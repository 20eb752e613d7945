/// <summary>
/// Battle parameters of the PvP player's units and battleship, built as the quest player's are
/// (PlayerManager.GenerateParty), at full cost.
/// </summary>
public partial class PVPPlayerManager
{
	private static BattleParam CreateUnitParam(SSvUnit unit, SSvSupport[] supports, HelperType helperType)
	{
		BattleData.CreateBattleParam param = new BattleData.CreateBattleParam();
		return param.CreatePlayer(unit, supports, 1.0f, helperType, null);
	}

	private static BattleParam CreateShipParam(SSvCaptain cap)
	{
		BattleData.CreateBattleParam param = new BattleData.CreateBattleParam();
		float ship_hp;
		return param.CreatePlayerShip(cap, 1.0f, out ship_hp, null, 0.0f);
	}
}

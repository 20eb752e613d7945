/// <summary>
/// Battle parameters of the PvP enemy's units and battleship, built as the quest player's are
/// (PlayerManager.GenerateParty): a PvP unit is a user's unit at full cost.
/// </summary>
public partial class PVPEnemyManager
{
	/// <summary>
	/// Units of enemy data (not another user's party) are helper units, which may carry the boss
	/// icon (PVPAdditionUnitParam.SetCharaType).
	/// </summary>
	private static BattleParam CreateUnitParam(SSvUnit unit)
	{
		BattleData.CreateBattleParam param = new BattleData.CreateBattleParam();
		HelperType helperType = BattleDataManager.vs_data.isVSUserDataRule ? HelperType.None : HelperType.Friend;
		return param.CreatePlayer(unit, new SSvSupport[0], 1.0f, helperType, null);
	}

	private static BattleParam CreateShipParam(SSvCaptain cap)
	{
		BattleData.CreateBattleParam param = new BattleData.CreateBattleParam();
		float ship_hp;
		return param.CreatePlayerShip(cap, 1.0f, out ship_hp, null, 0.0f);
	}
}

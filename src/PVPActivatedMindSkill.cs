/// <summary>
/// Whether a PvP unit's mind skill is to be activated on its turn (PvPCharaManager puts a MIND
/// action before the unit's attack when it is).
/// </summary>
public static class PVPActivatedMindSkill
{
	/// <summary>
	/// True when the unit has a mind skill and its waiting turns are over (ReadyAction sets
	/// isMindExec from the remaining mind turns at the start of the turn).
	/// </summary>
	public static bool ExecMindSkill(CharaBehavior cb)
	{
		if (cb == null || cb._battleParamInfo == null || cb._battleParamInfo.mind == null)
		{
			return false;
		}
		if (cb._battleParamInfo.mind.id <= 0)
		{
			return false;
		}
		return cb._battleParamInfo.isMindExec;
	}
}

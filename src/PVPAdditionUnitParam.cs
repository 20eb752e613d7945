/// <summary>
/// Holds a character's arena combat rates (critical, critical damage, hit, avoid, abnormal and
/// abnormal resist) and its boss category. For ships, the constructor sets fixed values (critical
/// 0.1, critical damage 1.2, hit 1, the rest 0) and type SHIP. Other units read the arena unit
/// parameters by cid, keep every rate at 0 if none exist, and become NORMAL. SetCharaType changes
/// the type only for an enemy character in quest, seiha quest or multi battles, and ignores NORMAL.
/// For a friend helper that is not the leader, it also turns on the boss icon on the status gauge
/// and, for BIG_BOSS, calls UpdateBigBossPosPVP. IsBossChara is true for both BIG_BOSS and BOSS.
/// </summary>
public class PVPAdditionUnitParam
{
	public enum CharaType
	{
		BIG_BOSS,
		BOSS,
		NORMAL,
		SHIP
	}

	private CharaBehavior cb;

	private float criticalRate;

	private float criticalDamageRate;

	private float hitRate;

	private float avoidRate;

	private float abnormalRate;

	private float abnormalResist;

	private CharaType cType;

	public float CriticalRate => criticalRate;

	public float CriticalDamageRate => criticalDamageRate;

	public float HitRate => hitRate;

	public float AvoidRate => avoidRate;

	public float AbnormalRate => abnormalRate;

	public float AbnormalResistRate => abnormalResist;

	public bool IsBigBoss => cType == CharaType.BIG_BOSS;

	public bool IsBossChara
	{
		get
		{
			if (cType != CharaType.BIG_BOSS)
			{
				return cType == CharaType.BOSS;
			}
			return true;
		}
	}

	public PVPAdditionUnitParam(CharaBehavior cb)
	{
		this.cb = cb;
		if (cb._battleParamInfo.moveType == MOVE_TYPE.SHIP)
		{
			criticalRate = 0.1f;
			criticalDamageRate = 1.2f;
			hitRate = 1f;
			avoidRate = 0f;
			abnormalRate = 0f;
			abnormalResist = 0f;
			cType = CharaType.SHIP;
		}
		else
		{
			UnitParamArenaBaseData arenaUnitParam = DataContext.GetArenaUnitParam(cb._battleParamInfo.cid);
			if (arenaUnitParam != null)
			{
				criticalRate = arenaUnitParam.critical;
				criticalDamageRate = arenaUnitParam.critical_damage;
				hitRate = arenaUnitParam.hit_rate;
				avoidRate = arenaUnitParam.avoid_rate;
				abnormalRate = arenaUnitParam.abnormal_rate;
				abnormalResist = arenaUnitParam.abnormal_resist;
			}
			cType = CharaType.NORMAL;
		}
	}

	public void SetCharaType(CharaType cType)
	{
		if (cType != CharaType.NORMAL && cb._charaParamInfo.IsEnemyChara && (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST || BattleDataManager.vs_data.vs_type == VsDataManager.VSType.SEIHA_QUEST || BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI))
		{
			this.cType = cType;
			if (cb._battleParamInfo.helperType == HelperType.Friend && !cb._charaParamInfo.isLeader)
			{
				cb._statusGauge.PVPBossIcon(true);
				if (cType == CharaType.BIG_BOSS)
				{
					cb._statusGauge.UpdateBigBossPosPVP();
				}
			}
		}
	}
}

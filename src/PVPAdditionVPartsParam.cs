/// <summary>
/// What the V-parts equipped on a unit add to it in a PvP battle: the parts figures that its
/// battle parameters carry (BattleParam.pvpParts*).
/// </summary>
public class PVPAdditionVPartsParam
{
	private CharaBehavior cb;

	public PVPAdditionVPartsParam(CharaBehavior cb)
	{
		this.cb = cb;
	}

	/// <summary>格闘攻撃力</summary>
	public float AtkVal => cb._battleParamInfo.pvpPartsAtk;

	/// <summary>格闘防御力</summary>
	public float DefVal => cb._battleParamInfo.pvpPartsDef;

	/// <summary>必中率</summary>
	public float HitRate => cb._battleParamInfo.pvpPartsHit;

	/// <summary>回避率</summary>
	public float AvoidRate => cb._battleParamInfo.pvpPartsAvoid;

	/// <summary>クリティカル発生率</summary>
	public float CriticalRate => cb._battleParamInfo.pvpPartsCrt;

	/// <summary>クリティカルダメージ</summary>
	public float CriticalDamageRate => cb._battleParamInfo.pvpPartsCrtDmg;

	/// <summary>被ダメージ軽減</summary>
	public float GuardRate => cb._battleParamInfo.pvpPartsGuard;

	/// <summary>アンチ攻撃率 (status ailment rate)</summary>
	public float AbnormalRate => cb._battleParamInfo.pvpPartsAnm;

	/// <summary>アンチ無効 (status ailment resistance)</summary>
	public float AllResistRate => cb._battleParamInfo.pvpPartsAnmRst;
}

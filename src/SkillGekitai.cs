/// <summary>
/// 撃滅戦スキル (SSvSkillGekitaiBonusBaseData) の種別
/// </summary>
public class SkillGekitai
{
	/// <summary>
	/// cond1_type の値. 数値はコードから読めないため1から順に採番
	/// </summary>
	public enum COND1
	{
		PILOT_BE_RELESED = 1,
	}
}

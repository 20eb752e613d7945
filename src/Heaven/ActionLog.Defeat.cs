/*
 * Exposes the defeat-map detail log ids on ActionLog, each equal to its LogActionDef value.
 */
namespace Heaven
{
	public partial class ActionLog
	{
		/// <summary>
		/// 操作ログの種類: 撃滅マップ詳細 (値はLogActionDefのDEFEAT_ENEMYDETAIL_*)
		/// </summary>
		public const int DefeatDetailRanking = LogActionDef.DEFEAT_ENEMYDETAIL_RANKING;
		public const int DefeatDetailBonus = LogActionDef.DEFEAT_ENEMYDETAIL_BONUS;
		public const int DefeatDetailReward = LogActionDef.DEFEAT_ENEMYDETAIL_REWORD;
		/// <summary>
		/// Encount takes the SORTIE entry's value.
		/// </summary>
		public const int DefeatDetailEncount = LogActionDef.DEFEAT_ENEMYDETAIL_SORTIE;
	}
}

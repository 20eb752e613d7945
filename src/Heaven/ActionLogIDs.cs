/*
 * Trader log ids as an enum; values count up from 0 in declaration order.
 */
namespace Heaven
{
	/// <summary>
	/// 操作ログの種類: トレーダー
	/// </summary>
	public enum ActionLogIDs
	{
		MEDAL_TRADE_OPEN,
		MEDAL_TRADE_CLOSE,
		PILOT_CHIP_TRADE_OPEN,
		PILOT_CHIP_TRADE_CLOSE,
		EVOLUTION_CHANGE_TRADE_TITLE,
		RARE_SKILL_CHANGE_TRADE_TITLE,
	}
}

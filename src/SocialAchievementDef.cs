/// <summary>
/// Achievement IDs as integer constants, numbered consecutively from 10001 to 10005; nothing here
/// computes or checks them.
/// </summary>
public class SocialAchievementDef {
	///------------------------------------------------
	/// 実績ID
	///------------------------------------------------
	/// チュートリアルクリア
	public const int TUTORIAL_CLEAR = 10001;
	/// 対戦勝利
	public const int BATTLE_WIN = 10002;
	/// 普覇による勝利
	public const int WIN_BY_SKILL = 10003;
	/// クロスコンボ
	public const int CROSS_COMB = 10004;
	/// ユーザランク3到達
	public const int USER_RANK_3 = 10005;
}

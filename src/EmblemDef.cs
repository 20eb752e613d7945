// 称号定義
public class EmblemDef
{
	// 称号種別
	public const int	EMBLEM_TYPE_NONE = 0;		// 指定なし（返却時にのみ使用）
	/// <summary>
	/// Assignable types run from 1 to 11 without gaps, so comparing against 0 separates the
	/// unspecified case from all real types.
	/// </summary>
	public const int	EMBLEM_TYPE_DEFAULT = 1;	// デフォルト（All	1）
	public const int	EMBLEM_TYPE_MISSION_CLEAR = 2;	// ミッションクリア（{mission_id} 1		）
	public const int	EMBLEM_TYPE_TITLE_UNIT_USE = 3;	// 称号コンプリート（{title_id} 1	）
	public const int	EMBLEM_TYPE_ARENA_RANKING = 4;	// アリーナランキング
	public const int	EMBLEM_TYPE_RAID_RANKING = 5;	// 大号令ランキング（1/2/3 ）
	public const int	EMBLEM_TYPE_TOUHA_RANKING = 6;	// 精時挑戦ランキング（1/2/3 ）
	public const int	EMBLEM_TYPE_ALBUM_NUM = 7;	// 図鑑コンプリート数（2以上の整数値	）
	public const int	EMBLEM_TYPE_LOGIN_DAYS = 8;	// ログイン日数（2以上の整数値	）
	public const int	EMBLEM_TYPE_HELP_COUNT = 9;	// 救援回数（2以上の整数値	）
	public const int	EMBLEM_TYPE_GUILD_GRADE = 10;	// ギルド着任（{guild_position} ）
	public const int	EMBLEM_TYPE_QUEST_CLEAR = 11;	// クエストクリア（{quest_id}）
	
	// 称号カテゴリ
	public const int	EMBLEM_CATEGORY_NONE = 90;
	/// <summary>
	/// Categories step by ten from 10 to 30, and the none category above is 90 rather than zero, so
	/// a zero category matches no named value here.
	/// </summary>
	public const int	EMBLEM_CATEGORY_ACHIEVEMENT = 10;	// 実績
	public const int	EMBLEM_CATEGORY_EVENT = 20;	// 限定
	public const int	EMBLEM_CATEGORY_TITLE = 30;	// コンプリート
}

//! ゲーム内コンテンツ制御定義値
public class  ContentsReleaseDef
{
    //! デイリーミッション
    public const int DAILY_MISSION = 1;
    //! マルチ
    public const int MULTI = 2;
    //! 挑戦クエスト
    public const int CHALLENGE_QUEST = 3;
    //! トレーダー
    public const int M_TRADER = 4;
    //! 限界突破
    public const int REMODEL = 5;
    //! アリーナ
	public const int ARENA = 6;
    //! 精神と時の部屋
	public const int SEIHA = 7;
}

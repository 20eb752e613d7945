/// <summary>
/// Tutorial step numbers and clear-status flags as integer constants. The steps run in order from 0
/// for the prologue to 13 for finished, with one value per stage, so steps can be ordered by
/// comparing their numbers. The status pair is separate from the steps: 0 means not cleared and 1
/// means cleared, so it does not follow the step numbering.
/// </summary>
public class TutorialDef {
	/// <summary>プロローグ</summary>
	public const int TUTORIAL_STEP_PROLOGUE			= 0;
	/// <summary>1度目の戦闘</summary>
	public const int TUTORIAL_STEP_1ST_BATTLE		= 1;
	/// <summary>2度目の戦闘</summary>
	public const int TUTORIAL_STEP_2ND_BATTLE		= 2;
	/// <summary>幕間</summary>
	public const int TUTORIAL_STEP_INTERMISSION		= 3;
	/// <summary>楽曲ダウンロード</summary>
	public const int TUTORIAL_STEP_DOWNLOAD			= 4;
	/// <summary>3度目の戦闘</summary>
	public const int TUTORIAL_STEP_3RD_BATTLE		= 5;
	/// <summary>ターゲット設定のチュートリアル</summary>
	public const int TUTORIAL_STEP_QUEST_SELECT1	= 6;
	/// <summary>4度目の戦闘</summary>
	public const int TUTORIAL_STEP_4TH_BATTLE		= 7;
	/// <summary>クエスト選択</summary>
	public const int TUTORIAL_STEP_QUEST_SELECT2	= 8;
	/// <summary>5度目の戦闘</summary>
	public const int TUTORIAL_STEP_5TH_BATTLE		= 9;
	/// <summary>チュートリアルガシャ</summary>
	public const int TUTORIAL_STEP_GASHA			= 10;
	/// <summary>編成</summary>
	public const int TUTORIAL_STEP_TEAM				= 11;
	/// <summary>チュートリアル終盤</summary>
	public const int TUTORIAL_STEP_FINAL			= 12;
	/// <summary>チュートリアル終了</summary>
	public const int TUTORIAL_STEP_FINISHED			= 13;

	/// <summary>チュートリアル未クリア</summary>
	public const int TUTORIAL_STATUS_NOT_CLEAR		= 0;
	/// <summary>チュートリアルクリア</summary>
	public const int TUTORIAL_STATUS_CLEARED		= 1;
}

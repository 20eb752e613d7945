/// <summary>
/// イベント時のドラマ性格
/// </summary>
public class SSvArenaDramaBaseData
{
	public int id;          //INDEX:1     PK, イベントID
	/// <summary>
	/// Timing 100 or above means the final turn; otherwise it is the turn inside the matching wave.
	/// </summary>
	public int timing;          //INDEX:2     Wave完了後のドラマタイミング. 100以上は最終ターン時. それ以外は対応Waveの内部ターン数
	public string story;          //INDEX:3     ストーリー
}

/// <summary>メッセージ台詞データ.</summary>
public class SSvMessageSerifBaseData
{
	public int id;
	/// <summary>
	/// Has no initializer, so say stays null until something assigns it.
	/// </summary>
	public string say;
}

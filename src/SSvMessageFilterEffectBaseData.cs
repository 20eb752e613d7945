/// <summary>メッセージフィルタ 効果データ.</summary>
public class SSvMessageFilterEffectBaseData
{
	public int id;
	/// <summary>
	/// Has no initializer, so effect_name stays null until something assigns it.
	/// </summary>
	public string effect_name;
}

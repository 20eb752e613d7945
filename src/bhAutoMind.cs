using Battle;

/// <summary>
/// Behaviour for eBehaviorMode.AutoMind. CharaBehavior creates it from Constants._BehaviorModeArray;
/// it calls the constructor only.
/// </summary>
public class bhAutoMind : bhMind
{
	//コンストラクタ
	public bhAutoMind(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.AutoMind;
	}
}

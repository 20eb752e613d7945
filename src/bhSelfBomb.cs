using Battle;

/// <summary>
/// Behaviour for eBehaviorMode.SelfBomb. CharaBehavior creates it from Constants._BehaviorModeArray;
/// it calls the constructor only.
/// </summary>
public class bhSelfBomb : baseBehavior
{
	//コンストラクタ
	public bhSelfBomb(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.SelfBomb;
	}
}

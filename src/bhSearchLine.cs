using Battle;

/// <summary>
/// Behaviour for eBehaviorMode.SearchLine. CharaBehavior creates it from Constants._BehaviorModeArray;
/// it calls the constructor only.
/// </summary>
public class bhSearchLine : baseBehavior
{
	//コンストラクタ
	public bhSearchLine(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.SearchLine;
	}
}

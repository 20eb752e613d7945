using Battle;

/// <summary>
/// Behaviour for eBehaviorMode.AutoSkill. CharaBehavior creates it from Constants._BehaviorModeArray;
/// it calls the constructor only.
/// </summary>
public class bhAutoSkill : bhSkill
{
	//コンストラクタ
	public bhAutoSkill(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.AutoSkill;
	}
}

using Battle;

/// <summary>
/// Behaviour for eBehaviorMode.AutoSkillShip. CharaBehavior creates it from Constants._BehaviorModeArray;
/// it calls the constructor only.
/// </summary>
public class bhAutoSkillShip : bhSkillShip
{
	//コンストラクタ
	public bhAutoSkillShip(CharaBehavior chr) : base(chr)
	{
		mode = eBehaviorMode.AutoSkillShip;
	}
}

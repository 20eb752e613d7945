/// <summary>
/// Abilities that a unit gets from its formation in a PvP battle. They follow the rules of the
/// unit's own abilities (PVPAdditionAbilityParam) and are kept apart from them, so PVPCharaParam
/// can add the two up on their own.
/// </summary>
public class PVPAdditionFormationParam : PVPAdditionAbilityParam
{
    public PVPAdditionFormationParam(CharaBehavior cb) : base(cb)
    {
    }
}

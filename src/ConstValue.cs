/// <summary>
/// Unit roles (a unit's role id).
/// </summary>
public static class ConstValue
{
	public const int UNIT_ROLE_ID_ATTACKER = 0;
	public const int UNIT_ROLE_ID_SHOOTER = 1;
	public const int UNIT_ROLE_ID_TANK = 2;
	public const int UNIT_ROLE_ID_HEALER = 3;
	public const int UNIT_ROLE_ID_SUPPORTER = 4;
}

/// <summary>
/// Numbers twenty evolve types from 0 to 19 in five families of four tiers (attack, shooter, tank,
/// fighter, blaster), so a value is family index times four plus tier minus one, e.g. TANK_3 is 2 *
/// 4 + 2 = 10.
/// </summary>
public class CombineEvolveDef
{
	public const int EVOLVE_TYPE_ATTACK_1 = 0;
	public const int EVOLVE_TYPE_ATTACK_2 = 1;
	public const int EVOLVE_TYPE_ATTACK_3 = 2;
	public const int EVOLVE_TYPE_ATTACK_4 = 3;
	public const int EVOLVE_TYPE_SHOOTER_1 = 4;
	public const int EVOLVE_TYPE_SHOOTER_2 = 5;
	public const int EVOLVE_TYPE_SHOOTER_3 = 6;
	public const int EVOLVE_TYPE_SHOOTER_4 = 7;
	public const int EVOLVE_TYPE_TANK_1 = 8;
	public const int EVOLVE_TYPE_TANK_2 = 9;
	public const int EVOLVE_TYPE_TANK_3 = 10;
	public const int EVOLVE_TYPE_TANK_4 = 11;
	public const int EVOLVE_TYPE_FIGHTER_1 = 12;
	public const int EVOLVE_TYPE_FIGHTER_2 = 13;
	public const int EVOLVE_TYPE_FIGHTER_3 = 14;
	public const int EVOLVE_TYPE_FIGHTER_4 = 15;
	public const int EVOLVE_TYPE_BLASTER_1 = 16;
	public const int EVOLVE_TYPE_BLASTER_2 = 17;
	public const int EVOLVE_TYPE_BLASTER_3 = 18;
	public const int EVOLVE_TYPE_BLASTER_4 = 19;
}

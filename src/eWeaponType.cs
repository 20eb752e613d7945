/// <summary>
/// Weapon attribute of an attack: physical or beam, near or shot.
/// </summary>
public enum eWeaponType
{
	NONE_NEAR,
	NONE_SHOOT,
	BEAM,
	BEAM_SHOOT,
}

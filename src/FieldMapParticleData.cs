/// <summary>
/// Data of the particles on the multi battle field map.
/// </summary>
public class FieldMapParticleData
{
	/// <summary>
	/// Kind of field map particle (FieldMapParticleManager names each effect); NONE makes none.
	/// </summary>
	public enum ParticleType
	{
		NONE,
		GLITTER,
		CLOUDS,
		EXPLOSION,
		EXPLOSION_M,
	}
}

/// <summary>
/// Voice variations: NONE plays a character's first (default) voice, index 0.
/// </summary>
public class SoundVolume
{
	public static class TYPE
	{
		public const int NONE = 0;
	}
}

/// <summary>
/// Element of the arena unit response: int, byte and float arrays, with no string array.
/// </summary>
public class SSvUnitParamArenaBaseData
{
	public int[] i;

	public byte[] b;

	public float[] f;
}

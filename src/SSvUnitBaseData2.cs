/// <summary>
/// Element of GameGetBaseDataUnitResponse.unit: one array each of int, byte, float and string.
/// </summary>
public class SSvUnitBaseData2
{
	public int[] i;

	public byte[] b;

	public float[] f;

	public string[] s;
}

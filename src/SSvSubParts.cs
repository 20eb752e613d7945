/// <summary>闘技場パーツのサブ効果.</summary>
public class SSvSubParts
{
	/// <summary>
	/// An int s_type paired with its float s_val.
	/// </summary>
	public int s_type;
	public float s_val;
}

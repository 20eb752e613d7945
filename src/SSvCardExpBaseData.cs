/// <summary>
/// Held as the single card_exp object, and its three arrays start null.
/// </summary>
public class SSvCardExpBaseData
{
	public SSvCardExp[] little;

	public SSvCardExp[] normal;

	public SSvCardExp[] many;
}

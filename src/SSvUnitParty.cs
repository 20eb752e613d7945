/// <summary>
/// Plain record grouping an id with unit, cap and sup entries.
/// </summary>
public class SSvUnitParty
{
	public int id;

	public SSvUnit[] unit;

	public SSvCaptain cap;

	public SSvSupport[] sup;
}

/// <summary>
/// PvP formation window: the "type" argument its scene (PvpFormation) is opened with.
/// </summary>
public class PvpFormationWindow
{
	/// <summary>
	/// Same numbers as SCENE_MODE: 1 choosing the party to attack with.
	/// </summary>
	public enum FormationWindowType
	{
		Atk = 1,
	}
}

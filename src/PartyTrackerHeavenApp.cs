/// <summary>
/// A singleton type that adds no behavior beyond its base constructor.
/// </summary>
public class PartyTrackerHeavenApp : SingletonBase<PartyTrackerHeavenApp> {

	public PartyTrackerHeavenApp() : base()
	{
		
	}
}

namespace Battle
{
	/// <summary>
	/// What changed on a unit when CharaManager.CharaStatusChange is raised.
	/// </summary>
	public enum StatusChangeType
	{
		ParameterUpdate,
		Awake,
	}
}

namespace Battle
{
	/// <summary>
	/// Side tag of a character search (CharaManager.Search).
	/// </summary>
	public enum TagChara
	{
		All,
		Player,
		Enemy,
	}
}

namespace BattleData
{
	/// <summary>
	/// Kind of asset an AssetInfo names: a file, a directory (whole or by name start) or a tag.
	/// </summary>
	public enum AssetType
	{
		File,
		Directory,
		Tag,
	}
}

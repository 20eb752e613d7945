namespace SimpleDownloader
{
	/// <summary>
	/// Kind of download target an AssetInfo names: a file, a directory or a tag.
	/// </summary>
	public enum AssetType
	{
		File,
		Directory,
		Tag,
	}
}

namespace unitypipi
{
	/// <summary>
	/// Kind of a downloadable entry in the asset list: a raw file, a single bundle (stored with a
	/// ".unity3d" suffix), a pack holding other entries, a package kept as raw bytes, or CRI sound
	/// data, which the bundle loader skips.
	/// </summary>
	public enum AssetBundleType
	{
		Raw,
		Single,
		Pack,
		Package,
		CRI
	}
}

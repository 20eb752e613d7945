namespace EffectViewer
{
	/// <summary>
	/// Kind of effect listed in the effect viewer.
	/// </summary>
	public enum DebugEffectType
	{
		Common,
		CharaOriginal,
	}
}

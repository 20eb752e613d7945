namespace EventSound
{
	/// <summary>
	/// Kinds of UI event sound; EventSoundTypeExtensions.ToCommonSEDef maps each to a common SE.
	/// </summary>
	public enum EventSoundType
	{
		None,
		Ok,
		Cancel,
		Decide,
		Open,
		Close,
		Tap,
		Select,
		MemoryCount
	}
}

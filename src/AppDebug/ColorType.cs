namespace AppDebug
{
	/// <summary>
	/// Colour of a debug log line.
	/// </summary>
	public enum ColorType
	{
		Assertion,
	}
}

/// <summary>
/// stringの拡張メソッド群
/// </summary>
public static class StringExtensions
{
	public static bool IsNullOrEmpty(this string self)
	{
		return string.IsNullOrEmpty(self);
	}

	/// <summary>
	/// The decimal value of the text, or defaultValue when it is not a whole number in int range.
	/// </summary>
	public static int ToInt(this string self, int defaultValue = 0)
	{
		int value;
		if (int.TryParse(self, out value))
		{
			return value;
		}
		return defaultValue;
	}

	/// <summary>
	/// True when the text equals one of the values.
	/// </summary>
	public static bool IsMatchAny(this string self, params string[] values)
	{
		foreach (string value in values)
		{
			if (self == value)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True when the text contains one of the values.
	/// </summary>
	public static bool ContainsAny(this string self, params string[] values)
	{
		foreach (string value in values)
		{
			if (self.Contains(value))
			{
				return true;
			}
		}
		return false;
	}
}

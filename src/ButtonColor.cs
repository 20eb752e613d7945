/// <summary>
/// Colours of the common buttons (CommonButton.Create); DialogTest maps the indices 0 to 3 in this
/// order.
/// </summary>
public enum ButtonColor
{
	Blue = 0,
	Green = 1,
	Purple = 2,
	Red = 3
}

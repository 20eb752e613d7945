/// <summary>
/// Pop-up kinds of the top notice (its type): a banner at the top (type 0, the top banner's
/// texture), a banner in the centre, and plain text.
/// </summary>
public class PopupTypeDef
{
	public enum Banner
	{
		Top = 0,
		Center = 1,
		TextArea = 2,
	}
}

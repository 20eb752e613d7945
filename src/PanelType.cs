/// <summary>
/// UI panel kind; each has its own layer (PanelTypeExtensions.ToLayer).
/// </summary>
public enum PanelType
{
	Main,
	Dialog,
	CHALLENGE,
}

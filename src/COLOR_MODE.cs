/// <summary>
/// Plate colour of a PvP formation icon (PvpFormationCardIcon.SetColorMode): 2, its default, the blue
/// plate, 3 the enemy-coloured plate (red).
/// </summary>
public enum COLOR_MODE
{
	BLUE = 2,
	RED = 3,
}

/// <summary>
/// Kind of treasure box an enemy drops; the values are the drop values of DropManager.
/// </summary>
public enum TreasureType
{
	Normal = 1,
	Silver = 2,
	Gold = 3,
}

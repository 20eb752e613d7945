/// <summary>
/// Data of an item lying on the multi battle field map.
/// </summary>
public class FieldItemData
{
	/// <summary>
	/// Kind of field item (FieldMapItem names the sprite of each).
	/// </summary>
	public enum ItemType
	{
		Treasure,
	}
}

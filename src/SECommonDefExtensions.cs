/// <summary>
/// Maps each common sound id to the name looked up in the common SE define table, in the same way
/// as the battle ids: the table's prefix followed by the id's own name.
/// </summary>
public static class SECommonDefExtensions
{
	public static string ToSEName( this SECommonDef self )
	{
		if( self == SECommonDef.NONE )
		{
			return string.Empty;
		}
		return "SE_COMMON_" + self.ToString();
	}
}

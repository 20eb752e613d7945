/*
 * Every mind sound value maps to an empty string name.
 */
namespace Battle
{
	namespace Sound
	{
		public static class SEMindDefExtensions
		{
			public static string ToSEName( this SEMindDef self )
			{
				return string.Empty;
			}
		}
	}
}

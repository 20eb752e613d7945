/*
 * Forms each multi sound name as SE_ plus the member name.
 */
namespace Multi
{
	namespace Sound
	{
		public static class SEMultiDefExtensions
		{
			public static string ToSEName( this SEMultiDef self )
			{
				return "SE_" + self.ToString();
			}
		}
	}
}

public partial class MissionDataManager
{
	/// <summary>
	/// VariousMission に渡すミッション種別 (mtype)
	/// </summary>
	public static class VariousMissionType
	{
		public const int SET_PASSWORD = 1;
	}
}

namespace Heaven
{
	/// <summary>
	/// 操作ログの種類: ステージ
	/// </summary>
	public enum StageLogAction
	{
		CloseUnitDetail,
	}
}

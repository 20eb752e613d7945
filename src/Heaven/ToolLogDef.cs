namespace Heaven
{
	public class ToolLogDef
	{
		/// <summary>
		/// 操作ログの種類: 共通操作
		/// </summary>
		public enum Action
		{
			GoBack,
		}
	}
}

namespace Heaven
{
	/// <summary>
	/// 操作ログの種類: カード詳細
	/// </summary>
	public enum ActionCategoryDef
	{
		AN_VIEW_CARD_DETAIL,
		AN_CLOSE_BY_BUTTON,
		AN_CLOSE_BY_ESCAPE,
	}
}

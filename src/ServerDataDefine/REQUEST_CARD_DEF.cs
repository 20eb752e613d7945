namespace ServerDataDefine
{
	/// <summary>
	/// 獲得・表示するカードの種類
	/// </summary>
	public static class REQUEST_CARD_DEF
	{
		public const int REQUEST_TYPE_CARD = 1;				// ユニット
		public const int REQUEST_TYPE_REINFORCE_CARD = 2;	// 強化カード
		public const int REQUEST_TYPE_ITEM = 3;				// アイテム
	}
}

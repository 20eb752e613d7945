/// <summary>
/// Gasha screen codes. The tab numbers and the draw payment types are the server's gasha codes
/// (GameDef.GACHA_TYPE_* and GameDef.GACHA_POINT_TYPE_*).
/// </summary>
public class GameDefine
{
	/// <summary>ガシャのタブ（サーバのガシャ種別）</summary>
	public enum GACHA_TAB
	{
		NONE = GameDef.GACHA_TYPE_NONE,
		FRIEND = GameDef.GACHA_TYPE_FRIEND,
		LIMITED = GameDef.GACHA_TYPE_CAMPAIGN,
		EVENT = GameDef.GACHA_TYPE_EVENT,
		SAKABA = GameDef.GACHA_TYPE_SAKABA,
		PICKUP = GameDef.GACHA_TYPE_PICKUP,
	}

	/// <summary>ガシャを引く時に消費するもの</summary>
	public enum GACHA_TYPE
	{
		ITEM = GameDef.GACHA_POINT_TYPE_ITEM,
		CP = GameDef.GACHA_POINT_TYPE_CP,
		CP_PAID = GameDef.GACHA_POINT_TYPE_CP_BUY,
	}

	/// <summary>資源表示のアイテムID</summary>
	public enum ITEM_ID
	{
		CP = 0,
		CHIP_EVENT_GACHA = ItemDef.CHIP_EVENT,
	}

	/// <summary>グループ内のガシャの枠（pri2）</summary>
	public enum GASHA_ID_IN_GROUP
	{
		CURSOR_RIGHT = 0,	// 通常枠
		CURSOR_LEFT = 1,	// おまけ枠
	}

	/// <summary>引けなくなった時の表示（nd）</summary>
	public enum NEXT_NOT_DRAW
	{
		DELETE_IF_NOT_DRAWABLE = 1,
	}
}

/// <summary>
/// start and end are long, while wk_start and wk_end are int.
/// </summary>
public class SSvBannerBaseData
{
	/// <summary>
	/// disp_type: the screen a banner is shown on.
	/// </summary>
	public enum DispType
	{
		GAME_RAIDBOSS = 6,	// レイドボスイベント
		GAME_TOUHA = 7,		// 踏破イベント
	}

	/// <summary>
	/// action_type: what a tap on the banner opens.
	/// </summary>
	public enum ActionType
	{
		ITEM_SHOP = 13,		// アイテムショップ
	}

	public int id;

	public int disp_type;

	public string image;

	public int action_type;

	public string action_param;

	public int wk_start;

	public int wk_end;

	public long start;

	public long end;
}

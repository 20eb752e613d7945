using Newtonsoft.Json;


public class SSvInventoryPilotChip
{
	//********************************
	// 変数宣言部 
	//********************************
	public long			u_id;								//装備パイロットチップID
	public int			b_id;								//装備パイロットチップマスタID
	public long			unit_uid;							//装備ユニットID
	public int			unit_bid;							//装備ユニットマスタID
	/// <summary>
	/// Byte flag taken from the inventory data.
	/// </summary>
	public byte			is_lock;							//ロック情報
	public byte			rank;								//ランク
	/// <summary>
	/// Zero means no dedicated unit. The DataUtil bonus methods return zeros in that case.
	/// </summary>
	public int			personalize_id;						//専用機ID
	public byte			disp_type;							//立ち絵表示タイプ
	public string		image;								//ダイアログ立ち絵画像設定
	public string		live2d;								//live2Dファイル名
	public SSvUserPilotChipSkill[]	skill;					//取得スキル情報
}

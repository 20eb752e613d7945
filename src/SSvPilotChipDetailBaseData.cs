/*
 * Links a designated unit and a pilot chip to up to three skill ids, each with a serif id in a
 * matching numbered field.
 */
using Newtonsoft.Json;

/// <summary>
/// #. パイロットチップ詳細
/// パイロットチップの詳細情報を保持するクラス
/// </summary>
public class SSvPilotChipDetailBaseData
{
	//********************************
	// 変数宣言部 
	//********************************
	public int			unit_id;							// 専用機のユニットマスタテーブルのID
	public int			pilot_chip_id;						// パイロットチップマスタテーブルのID
	/// <summary>
	/// Skill and serif fields pair by number: skl1_id goes with serif1_id, and so on.
	/// </summary>
	public int			skl1_id;
	public int			serif1_id;
	public int			skl2_id;
	public int			serif2_id;
	public int			skl3_id;
	public int			serif3_id;
}

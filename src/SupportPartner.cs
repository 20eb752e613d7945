/// <summary>
/// サポート選手
/// </summary>
public class SSvSupport
{
	/// <summary>
	/// A supporter in a user's formation, with stats overriding the base data.
	/// </summary>
	public byte posi;          //位置
	public long uid;          //IDの個体識別名
	public int bid;          //支援ボックスID
	public byte is_lock;          //ロックフラグ
	public int skl_lv;          //スキルレベル
	public int hp;          //オーバーライドHP
	public int atk;          //オーバーライドATK
	public int def;          //オーバーライドDEF
	public int agi;          //オーバーライドAGI
}

/// <summary>
/// サポートキャラ
/// </summary>
public class SSvSupportBaseData
{
	public int id;          //INDEX:1     サポートID
	public string name;          //INDEX:2     キャラ名
	public string kana;          //INDEX:3     キャラ名カナ
	public string nick_name;          //INDEX:4     あだ名
	public byte rarity;          //INDEX:5     サポートレアリティ
	public byte cost;          //INDEX:6     サポートコスト
	public byte ng_base;          //INDEX:7     不昇格ベースフラグ
	public byte ng_mat;          //INDEX:8     不昇格Matフラグ
	public byte ng_sell;          //INDEX:9     不売却フラグ
	public int ring;          //INDEX:10    サポートリング
	public int gold;          //INDEX:11    売却ゴールド
	public int skl_id;          //INDEX:12    サポートスキルID
	public string img;          //INDEX:13    画像識別ID
	/// <summary>
	/// Indexes 14 and 17 are skipped, so fields match the sheet only by name.
	/// </summary>
	public int title;          //INDEX:15    キャラクタ称号ID
	public string detail;          //INDEX:16    詳細
	public int unit1;          //INDEX:18    所属ユニット1
	public int unit2;          //INDEX:19    所属ユニット2
	public int unit3;          //INDEX:20    所属ユニット3
	public int unit4;          //INDEX:21    所属ユニット4
	public int unit5;          //INDEX:22    所属ユニット5
	public int unit6;          //INDEX:23    所属ユニット6
}

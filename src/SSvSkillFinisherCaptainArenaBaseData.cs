/// <summary>
/// バトル中の固定シーケンス情報
/// </summary>
public class SSvSkillFinisherCaptainArenaBaseData
{
	/// <summary>
	/// Arena version of the captain finisher record; field names, index notes and comments follow
	/// the master data sheet.
	/// </summary>
	public int id;          //INDEX:1     PK, unique id
	public string name;          //INDEX:2     符号文字
	public string action_movie;          //INDEX:3     移動用ファイル名
	public string arr_m_no;          //INDEX:4     出力z-オーダー
	public int type;          //INDEX:5
	public string range;          //INDEX:6
	public int color;          //INDEX:7
	public int attr;          //INDEX:8
	/// <summary>
	/// Read by CharacterFactory as the spawn turn of an arena battleship attacker.
	/// </summary>
	public int turn;          //INDEX:9     スキルスロット使用時、出現までのターン数
	public int ip;          //INDEX:10    スキル発動までIP
	public int tr;          //INDEX:11    スキル現象までTR
	public int hk;          //INDEX:12    スキル発動までのヒットカウント
	public float ba_d;          //INDEX:13    BADSC補正
	public float ba_a;          //INDEX:14    BAACC補正
	/// <summary>
	/// Parameters 1 to 9 each come as a type, a value and a percent rate.
	/// </summary>
	public int p1t;          //INDEX:15    キャラパラメータ1タイプ
	public float p1v;          //INDEX:16    キャラパラメータ1値
	public float p1u;          //INDEX:17    キャラパラメータ1倍率(%)
	public int p2t;          //INDEX:18    キャラパラメータ2タイプ
	public float p2v;          //INDEX:19    キャラパラメータ2値
	public float p2u;          //INDEX:20    キャラパラメータ2倍率(%)
	public int p3t;          //INDEX:21    キャラパラメータ3タイプ
	public float p3v;          //INDEX:22    キャラパラメータ3値
	public float p3u;          //INDEX:23    キャラパラメータ3倍率(%)
	public int p4t;          //INDEX:24    キャラパラメータ4タイプ
	public float p4v;          //INDEX:25    キャラパラメータ4値
	public float p4u;          //INDEX:26    キャラパラメータ4倍率(%)
	public int p5t;          //INDEX:27    キャラパラメータ5タイプ
	public float p5v;          //INDEX:28    キャラパラメータ5値
	public float p5u;          //INDEX:29    キャラパラメータ5倍率(%)
	public int p6t;          //INDEX:30    キャラパラメータ6タイプ
	public float p6v;          //INDEX:31    キャラパラメータ6値
	public float p6u;          //INDEX:32    キャラパラメータ6倍率(%)
	public int p7t;          //INDEX:33    キャラパラメータ7タイプ
	public float p7v;          //INDEX:34    キャラパラメータ7値
	public float p7u;          //INDEX:35    キャラパラメータ7倍率(%)
	public int p8t;          //INDEX:36    キャラパラメータ8タイプ
	public float p8v;          //INDEX:37    キャラパラメータ8値
	public float p8u;          //INDEX:38    キャラパラメータ8倍率(%)
	public int p9t;          //INDEX:39    キャラパラメータ9タイプ
	public float p9v;          //INDEX:40    キャラパラメータ9値
	public float p9u;          //INDEX:41    キャラパラメータ9倍率(%)
	/// <summary>
	/// Indexes 1 to 42 run without gaps, so the field order follows the sheet.
	/// </summary>
	public string detail;          //INDEX:42
}

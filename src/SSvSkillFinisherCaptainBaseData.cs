/// <summary>
/// バトル中の固定シーケンス情報
/// </summary>
public class SSvSkillFinisherCaptainBaseData
{
	/// <summary>
	/// Non-arena captain finisher record; unlike the arena one it has no turn, ip, tr or hk, and
	/// adds the bl_d and bl_a fields.
	/// </summary>
	public int id;          //INDEX:1     PK, unique id
	public string name;          //INDEX:2     名前
	public string action_movie;          //INDEX:3     移動用ファイル名
	public string arr_m_no;          //INDEX:4     出力z-オーダー
	public int type;          //INDEX:5     1:移動、2:攻撃
	public string range;          //INDEX:6     攻撃範囲
	public int color;          //INDEX:7     SRトランスカラー
	public int attr;          //INDEX:8     攻撃属性
	public float ba_d;          //INDEX:9     BADSC補正
	public float ba_a;          //INDEX:10    BAACC補正
	public float bl_d;          //INDEX:11    BLDSC補正
	public float bl_a;          //INDEX:12    BLACC補正
	/// <summary>
	/// Parameters 1 to 9 each come as a type, a value and a percent rate.
	/// </summary>
	public int p1t;          //INDEX:13    キャラパラメータ1タイプ
	public float p1v;          //INDEX:14    キャラパラメータ1値
	public float p1u;          //INDEX:15    キャラパラメータ1倍率(%)
	public int p2t;          //INDEX:16    キャラパラメータ2タイプ
	public float p2v;          //INDEX:17    キャラパラメータ2値
	public float p2u;          //INDEX:18    キャラパラメータ2倍率(%)
	public int p3t;          //INDEX:19    キャラパラメータ3タイプ
	public float p3v;          //INDEX:20    キャラパラメータ3値
	public float p3u;          //INDEX:21    キャラパラメータ3倍率(%)
	public int p4t;          //INDEX:22    キャラパラメータ4タイプ
	public float p4v;          //INDEX:23    キャラパラメータ4値
	public float p4u;          //INDEX:24    キャラパラメータ4倍率(%)
	public int p5t;          //INDEX:25    キャラパラメータ5タイプ
	public float p5v;          //INDEX:26    キャラパラメータ5値
	public float p5u;          //INDEX:27    キャラパラメータ5倍率(%)
	public int p6t;          //INDEX:28    キャラパラメータ6タイプ
	public float p6v;          //INDEX:29    キャラパラメータ6値
	public float p6u;          //INDEX:30    キャラパラメータ6倍率(%)
	public int p7t;          //INDEX:31    キャラパラメータ7タイプ
	public float p7v;          //INDEX:32    キャラパラメータ7値
	public float p7u;          //INDEX:33    キャラパラメータ7倍率(%)
	public int p8t;          //INDEX:34    キャラパラメータ8タイプ
	public float p8v;          //INDEX:35    キャラパラメータ8値
	public float p8u;          //INDEX:36    キャラパラメータ8倍率(%)
	public int p9t;          //INDEX:37    キャラパラメータ9タイプ
	public float p9v;          //INDEX:38    キャラパラメータ9値
	public float p9u;          //INDEX:39    キャラパラメータ9倍率(%)
	public string detail;          //INDEX:40    詳細文字
}

/// <summary>スキル心_闘技場データ.</summary>
public class SSvSkillMindArenaBaseData
{
	public int id;               // Skill_心スキルIDに対応 
	/*
	 * skill_mind_Tables.json スキルデータ参照
	 */
	public string name;          // 心スキル名
	/// <summary>
	/// Only 1 to 4 are listed as meaningful kinds.
	/// </summary>
	public int type;             // 心スキルの種類. 1=支援, 2＝妨害, 3=自分に有利, 4=敵に不利
	public string range;         // 心スキルの攻撃範囲名
	/// <summary>
	/// The value selects a balloon color through the skill_color table; 0 to 4 follow the
	/// SkillColorType order listed below.
	/// </summary>
	public int color;            // フキダシの色. skill_colorテーブルに対応 
	/*
	     * SkillColorType.DEF       = 0
	     * SkillColorType.ATTACK    = 1
	     * SkillColorType.BONUS     = 2
	     * SkillColorType.BIND      = 3
	     * SkillColorType.CHARA     = 4
	     */
	public int exp_type;         // 経験値を入手するキャラのタイプ. 攻撃優先順位ではない
	public int ip;               // 心詠唱Pt
	public int ct;               // 冷却時間(単位：ターン数) 
	/* 
	exp_type値が１で、　trg_type値が１の場合は、
	自分以外でCハートと心スキルIDが一致した数だけ獲得する。
	詠唱者自身も条件に該当する場合、レベルアップでSTが上昇するため、
	必ず自分以外でカウントしているのかを確認する
	それ以外の場合はトリガータイプで指定したタイプにAハート経験値を入手する
	 * */
	public int trg_type;         // 検索トリガータイプ

	/// <summary>
	/// Up to five effect slots, each a type with its value; slot n type goes with slot n value.
	/// </summary>
	public int p1t;              // 心スキルに含まれる効果タイプ1値 1.回復 
	public float p1v;            //心スキルに含まれる効果値1
	public int p2t;              // 心スキルに含まれる効果タイプ2値 
	public float p2v;            //心スキルに含まれる効果値2
	public int p3t;              // 心スキルに含まれる効果タイプ3値 
	public float p3v;            //心スキルに含まれる効果値3
	public int p4t;              // 心スキルに含まれる効果タイプ4値 
	public float p4v;            //心スキルに含まれる効果値4
	public int p5t;              // 心スキルに含まれる効果タイプ5値 
	public float p5v;            //心スキルに含まれる効果値5

	/// <summary>
	/// The file name is stored without its extension, so code that loads it must add one.
	/// </summary>
	public string image;         // 心スキルの演出ファイル名（拡張子部分を削除した状態）
	public string data;          // 心スキル演出タイミング処理ファイル名
	public string detail;        // 心スキル詳細
}

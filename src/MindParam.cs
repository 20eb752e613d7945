using UnityEngine;
using DataStruct;

//--------------------------------------------------------------
// マインドの設定データ
//--------------------------------------------------------------
public class MindParam
{
	public int id;								// IDないとわからないよね
	public float activeTime;					// きく時間だよ

	//自分へ
	public int	atkLengthUpVal;				// 射程距離上昇(直値)
	public float atkSpeedVal;					// 攻撃間隔(直値)	
	public float moveSpeedVal;					// 移動速度(直値)
	public float criticalUpVal;					// クリティカル修正(直値)

	public float atkUpPer;						// 攻撃力倍率
	public float defUpPer;						// 防御力倍率
	public float defDamagePer;					// 被ダメージ倍率

	/// <summary>
	/// Despite the label, this is a separate field from defDamagePer. Per its note, it is used by
	/// skills but not by minds.
	/// </summary>
	public float atkDamagePer;					// 被ダメージ倍率 マインドｘ 必殺技○

	public float atkSpeedPer;					// 攻撃間隔(統計)

	public int	healVal;						// かいふく
	public float healPer;						// かいふく

	public float paralyzeResistRate;			// 麻痺耐性確率
	public float poisonResistRate;				// 毒耐性確率
	public float sparkResistRate;				// 発火
	public float blindResistRate;				// 暗闇耐性確率
	public float slowResistRate;				// 防止耐性確率

	public float skillBanResistRate;			// 必殺技封印耐性確率
	public float mindBanResistRate;				// マインド封印耐性確率
	public float healBanResistRate;				// ヒール封印耐性確率

	public float allResistRate;					// 状態異常耐性

	public bool invisible;						// 透明になる
	public float hitUpVal;						// 命中率上昇(直値)
	public float avoidUpVal;					// 回避率上昇(直値)
	public bool multiHit;						// マルチヒット
	public bool barrierVoid;					// バリアを無視して攻撃する

	public bool statusRecover;					// 回復
	public bool paralyzeRecover;				// 麻痺解除
	public bool poisonRecover;					// 毒解除
	public bool sparkRecover;					// 発火解除
	public bool blindRecover;					// 暗闇解除
	public bool slowRecover;					// スロウ解除
	public bool skillBanRecover;				// 必殺技封印解除
	public bool mindBanRecover;					// マインド封印解除
	public bool healBanRecover;					// ヒール封印解除

	public int	getManaOwn;						// 自分だけに加算
	public int	getManaAll;						// 味方艦隊全体に加算

	/// <summary>
	/// Starts as an empty array rather than null, so its Length can be read before any data is
	/// loaded.
	/// </summary>
	public int[] cost = new int[0];								// コスト
	public string effectName = string.Empty;					// エフェクトの名前

	public bool provoke;						// 挑発

	public int lv; //レベル
	public string text;//効果説明
	public string detail;//詳細効果説明
	public string name; //マインド名前

	public float length;					// 射程距離 
	public float range;						// 攻撃判定距離 

	public int color;							// 色
	public float atkMotionSpeed;				// 攻撃モーション
	public float healShipPer;					// 輸送のHP回復量(割合)
	public int healShipVal;						// 輸送のHP回復量(固定値)
	public bool dropManaAll;					// 輸送のドロップしたマナ全部
	public float regeneratePer;					// リジェネ(割合)
	public int regenerateVal;					// リジェネ(固定値)
	public float regenerateInterval;			// リジェネ(間隔)
	public int substituteType;					// 感応スロットにセットされているかどうか
	public int autoType;						// スキル自動発動サブマインドに設定されているかどうか

	public int voice_id;						// ボイスID
	public string voice_name;					// ボイスID

    //--------------------------------------------------------------
    // PVPバフバッジ用
    //--------------------------------------------------------------
    public float PVPActivity;                   // 活動率
    public float PVPBlind;                      // 視野変更
	public float PVPAtkDownPer;                 // 攻撃低下割合
	public float PVPKeepHPPer;                  // ボスバトルHP維持割合
	
    public bool PVPGuardVoid;                   // ガードを無効にする
    public bool PVPShadowCloning;               // 分身
    public float PVPSkillDefVoidRate;           // 防御反転
    public bool PVPCounterAttackVoid;           // 攻撃を反射
    public float PVPReducedDamageVoid;          // ダメージを無効にする
    public bool PVPAlmightyMana;                // マナ吸収Zero
    /// <summary>
    /// Bit mask. Each set bit marks one range in which the presentation is shown.
    /// </summary>
    public int pvpSkillRangeBit;        	    // PVP洗脳時 プレゼンテーション表示する範囲（ビットマスク）
    public int pvpSkillTurn;                    // PVP一定以下でターン送りにする
    public bool PVPChangeCoreColor;				// PVPコア変位

    public float reStateDebuff;                 // デバフ予約（次スキルが当たるまで効果なし）
}

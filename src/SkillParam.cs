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

//--------------------------------------------------------------
// スキルの設定値
//--------------------------------------------------------------
public class SkillParam
{
//-- スキルのデータだよ
	public int		id;
	public int      autoAreaConditionId;        // 自動設置エリア条件フラグ

	public int		flag;						// 種族フラグ
	public string	name;						// スキル名前
    public string   cutinName;                  // カットイン名前
	public string   crosscombo_cutinName;       // カットイン名前(CrossComboの場合に上書きする)
	public bool		debuff;						// true:デバフ,false:バフ

	public float 	atkUpVal;					// 攻撃力UP（直値)
	public float 	atkUpPer;					// 攻撃力UP（倍率)
	public float 	atkDownVal;					// 攻撃力DOWN（直値)
	public float 	atkDownPer;					// 攻撃力DOWN（倍率)
	public float 	defUpVal;					// 防御力UP（直値)
	public float 	defUpPer;					// 防御力UP（倍率)
	public float 	defDownVal;					// 防御力DOWN（直値)
	public float 	defDownPer;					// 防御力DOWN（倍率)

	public float	moveSpeedVal;				// 移動速度(直値)
	public float	moveSpeedDownVal;			// 移動速度低下(直値)
	public float	moveSpeedPer;				// 移動速度バフ、デバフ（倍率)
	public float	atkSpeedVal;				// 攻撃間隔アップ(直値)

	public float	criticalUpVal;				// クリティカルUP（直値）
	public float	criticalDownVal;			// クリティカルDOWN（直値）

	public float	atkDownEnemyVal;			// 敵の攻撃力DOWN（直値)
	public float	atkDownEnemyPer;			// 敵の攻撃力DOWN（倍率)
	public float	defDownEnemyVal;			// 敵の防御力DOWN（直値)
	public float	defDownEnemyPer;			// 敵の防御力DOWN（倍率)

	public float	avoidDownEnemyVal;			// 敵の回避率Down
	public float	avoidUpEnemyVal;			// 敵の回避率Up
	public float	hitDownEnemyVal;			// 敵の命中率Down

	public float	defDamagePer;				// 被ダメージ倍率

	//攻撃判定関連
	public float	atkLength;					// 射程距離 
	public float	boxWidth;					// 攻撃範囲 
	public float	boxHeight;					// 攻撃範囲 
	public float	atkRange;					// 攻撃判定距離 

	public float	hitUpVal;					// 命中率UP（直値）
	public bool		forceHit;					// 絶対命中
	public float	avoidUpVal;					// 回避率UP（直値）
	public float	avoidDownVal;				// 回避率DOWN（直値）
	public bool		forceAvoid;					// 被絶対回避 名前かえてもろて

	public float	blowPower;					// 吹き飛ばし距離

	//set
	public float 	activeTime;					// 持続時間
	public int		chargeCancel;				// 必殺技キャンセル
	/// <summary>
	/// Scale tops out at 100.
	/// </summary>
	public float	chargeTime;					// 状態異常を治すのに必要なチャージ時間（100がMAX）
	public float	probability;				// 発動確率

	// バリア機能
	public eBarrierType barrierType;			// カウンター付き	or	非ステータス
	/// <summary>
	/// The barrier type and active type are enums. The ability logger casts them to int and treats
	/// 0 as none.
	/// </summary>
	public eBarrierActiveType barrierActiveType;// ダメージをキャンセル or カウンター付きをキャンセル
	public int		barrierVal;					// ダメージをキャンセル量（直値）
	public float	barrierPer;					// ダメージをキャンセル量（％）
	public int		durable;					// バリアの回数

	//状態異常

	public float	hitUpRate;					// 命中上昇
    public float    hitUpRateMax;               // 命中上昇最大値
	public float	paralyzeRate;				// 発動確率
	public float	poisonRate;					// 発動確率
	public float	poisonDamageRate;			// 毒ガスのダメージ倍率
	public int	    poisonDamageValue;			// 毒ガスのダメージ固定値
	public int		poisonNum;					// 毒ガスのこうげきかいすう
	public float	sparkRate;					// 発火確率
	public float	sparkDamageRate;			    // 発火ガスのダメージ倍率
    public int      sparkDamageValue;           // 発火ガスのダメージ値
	public int		sparkNum;					// 発火ガスのこうげきかいすう
	public float	blindRate;					// 発動確率
	public float	blindSetRate;				// 視野範囲%
	public float	blindSetRatePer;			// 視野範囲%
	public float	slowRate;					// 発動確率
	public float	slowSetRate;				// 遅くする
	public float	healDown;					// 効果量低下（%）リジェネとかヒール重症とか
	public float	healDownRate;				// 効果量低下発動確率
	public float	resistDown;					// 耐性低下（%）
	public float	resistDownRate;				// 耐性低下発動確率

//特殊な追加効果
	public float	damageRate;					// 攻撃力UP（倍率)
	public int		attackCount;				// 攻撃回数
	public float	attackInterval;				// 攻撃間隔
	public float	ranbuDamageRate;			// 乱舞ダメージ倍率

	public float	reStateAbnormal;			// 異常状態予約
	public float	reStateDebuff;				// デバフ予約（次スキルが当たるまで効果なし）
	public string	text;						// 説明用テキスト
	public string	detail;						// 説明用テキスト
	public int		lv;							// スキルの基本レベル
	public int		color;						// スキルの色

	public byte		effect;						// スキルのエフェクト

	public eWeaponType attr;					// 必殺技の武器タイプ

	public float	atkMotionSpeed;				// 攻撃モーション


	public float	paralyzeResistRate;			// 麻痺耐性確率
	public float	poisonResistRate;			// 毒耐性確率
	public float	sparkResistRate;			// 発火耐性確率
	public float	blindResistRate;			// 暗闇耐性確率
	public float	slowResistRate;				// 防止耐性確率
	public float	allResistRate;				// 全状態異常耐性確率
	public bool		blowResist;					// ふっとばし耐性

	public int		healVal;					// かいふく 固定値
	public float	healPer;					// かいふく 割合

	public int		voice_id;					// ボイスID
	public string	voice_name;					// ボイス名前

	public float	skillBanRate;				// 必殺技封印確率
	public float	skillBanResistRate;			// 必殺技封印耐性確率
	public float	mindBanRate;				// マインド封印確率
	public float	mindBanResistRate;			// マインド封印確率
	public float	healBanRate;				// 回復封印確率
	public float	healBanResistRate;			// 回復封印確率

	public float	skillCriticalRate;			// 必殺技のクリティカル判定
	public float	skillGuardVoid;				// 必殺技ガード無効
	/// <summary>
	/// As the notes state, when this triggers, the opponent's special attack and guard swap roles.
	/// </summary>
	public float	skillDefVoidRate;			//*+ 達成率MAX-の確率で相手の必殺技->防御、相手の防御->必殺技になる
	public bool		skillShadowCloningVoid;		// 必殺技で分身無視
	public float	skillReducedMoveGauge;		//* ヒットした相手の移動ゲージをへらす(一時停止)
	public bool		skillRemoveBuff;			//* ヒットした相手のバフを解除

	public float	buffHitUpVal;				// 攻撃したらSTRエフェクトかかったキャラスタンBuff確立で付与 0なら付与しててAPRAYに記載なし


	// バフデバフ必殺技
	public bool		buffGuardVoid;				//*+ 相手のBuffガード無効
	public bool		buffBarrierVoid;			// 相手のBuffバリア無効
	public bool		buffShadowCloningVoid;	 //*+ 相手のBuff分身無視
	public float	buffDefVoid;			  	//*+ 0なしvoid*0.5(防御自体）
	public bool		buffCounterAttackVoid;		//*+ 相手のBuff反射無効
	public float	buffReducedDamageVoid;		//*+ aBuffダメージキャンセル開放できる% 0なし*0.5
	public bool		deBuffBarrierBreak;			// 相手のDebuffバリア剥がす
	public bool		deBuffShadowCloningBreak;	//*+ ただの分身キャンセル 相手を丸裸にする能力ある、いくつもあると便利
	public bool		debuffGuardBreak;			// 達成率MAX-の確率で無効
	public bool		debuffCounterBreak;			//*  0なし 達成率MAX-の確率で反射できない
	public float	debuffHitDwonVal;			  // ダメージのうち回避できる% 不要 達成率MAX-の確率で低下した回避率が悪化

	/// <summary>
	/// Not initialised, so it stays null until data assigns it. Index it only after checking for
	/// null.
	/// </summary>
	public float[] skillDamageUpCrossCombo;		// CrossCombo時のダメージ増加分
	/// <summary>
	/// Also null by default, unlike cost below, which starts as an empty array.
	/// </summary>
	public int[] maxCost;							// 必殺技コスト

	public float damageUpCore;			// consumeCoreChangeの見耐え割合累乗指数 恒常スキル分
	
	public int pvpSkillRangeBit;				// PVP洗脳時 プレゼンテーション表示する範囲（ビットマスク）
	public int pvpSkillDistance;				// PVP洗脳時 プレゼンテーション表示する範囲（OLD 不要になる)
	public bool pvpOriginalCutin;				// PVP洗脳時 プレゼンテーション表示するカットインが別
	public bool counterAttackVoid;				//＋ 反射攻撃無効　PVP用
	public float reducedDamageVoid;				//以下全部 耐久値 無敵  ＊仕様変更 残機毎に一回だけ
	public float breakDamageHpPer;				// 攻撃したら回避できるけど通常MAX9割のダメージの確率（洗脳では確率）	
	public float breakMaxHpPer;					// 攻撃したらMAXKEEPになる確率 MAXKEEP
	public int   debuffWasteOfCore;				// 攻撃したら回避できるけど恒常で盾壊される確立

	//日食
	public float paralyzeResistDown;			// 麻痺耐性低下
	public float poisonResistDown;				// 毒耐性低下
	public float sparkResistDown;				// 発火耐性低下
	public float blindResistDown;				// 暗闇耐性低下
	public float slowResistDown;				// 防止耐性低下
	public float skillBanResistDown;			// 必殺技封印耐性低下
	public float mindBanResistDown;				// マインド封印耐性低下
	public float healBanResistDown;				// 回復封印耐性低下

	public float allResistDown;					// 全状態異常耐性低下
	
	/// <summary>
	/// Starts empty rather than null, matching MindParam.cost.
	/// </summary>
	public int[] cost = new int[0];				// コスト

	/// <summary>
	/// Counts as a heal if either the percentage or the flat amount is positive. Negative values
	/// count as no heal.
	/// </summary>
	public bool IsHeal()
	{
		return (healPer > 0.0f || healVal > 0);
	}
}

using UnityEngine;
using DataStruct;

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

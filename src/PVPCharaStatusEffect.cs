/*
 * Keeps the PVP status ailments of one owner character, cb, measured in battle turns. Paralysis,
 * blind, slow, skill ban, mind ban and heal ban each store a duration plus the turn they began.
 * Poison and spark store one record per stack. Each Set method reads the start turn from
 * cb.pvpCharaAction.Param.Turn, adds a buff message to buffList, registers a status icon and adds
 * a KeepEffect entry; each Reset method clears the fields and removes that entry. AllEndCheck
 * compares elapsed turns against durations, deals poison damage, ends expired effects and starts
 * an icon's animation one turn before expiry. Update moves buffList entries through messageQueue
 * on timers so that effects and result messages show one at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Battle;
using Battle.UI;

/// <summary>
/// PVP用キャラクター状態効果クラス
/// </summary>
public class PVPCharaStatusEffect {
	/// <summary> 毒パラメータデータ </summary>
	private class PoiSonData {
		/// <summary> 攻撃者 </summary>
		public CharaBehavior attacker;
		/// <summary> 効果開始時のターン数 </summary>
		public int turn;
		/// <summary> 効果継続時間（ターン） </summary>
		public float time;
		/// <summary> 毒ダメージ量 </summary>
		public float damage;
		
		/// <summary>
		/// Each stack carries its own start turn, duration in turns, damage per tick and the
		/// attacker who is credited with that damage.
		/// </summary>
		public PoiSonData(int turn, float time, float dmg, CharaBehavior attacker) {
			this.turn = turn;
			this.time = time;
			this.damage = dmg;
			this.attacker = attacker;
		}
	}
	/// <summary> スパークパラメータデータ </summary>
	private class SparkData {
		/// <summary> 攻撃者 </summary>
		public CharaBehavior attacker;
		/// <summary> 効果開始時のターン数 </summary>
		public int turn;
		/// <summary> 効果継続時間（ターン） </summary>
		public float time;
		/// <summary> スパークダメージ量 </summary>
		public float damage;
		/// <summary> 初回か </summary>
		public bool first;
		
		/// <summary>
		/// first starts true so that ExecSparkDamage skips the stack the first time it runs.
		/// </summary>
		public SparkData(int turn, float time, float dmg, CharaBehavior attacker) {
			this.turn = turn;
			this.time = time;
			this.damage = dmg;
			this.attacker = attacker;
			this.first = true;
		}
	}
	/// <summary> バフステータスデータ </summary>
	private class BuffStatus {
		/// <summary> ステータスバフの種類（スキルによるステ変化かConditionによるステ変化か </summary>
		public StatusMessage.eStatusType statusType;
		/// <summary> スキルによるバフステの原因スキル </summary>
		public StatusMessage.eSkillType skillType;
	}
	
	/// <summary> 本体キャラ </summary>
	private CharaBehavior cb;
	
	/// <summary> 挑発しているメンバー </summary>
	private CharaBehavior provokeChara;
	/// <summary> 麻痺効果時間（ターン） </summary>
	private float paralyzedTime;
	/// <summary> 麻痺開始時のターン数 </summary>
	private int paralyzedTurn;
	/// <summary> 毒効果データ </summary>
	private List<PoiSonData> poisonList = new List<PoiSonData>();
	/// <summary> スパーク効果データ </summary>
	private List<SparkData> sparkList = new List<SparkData>();
	/// <summary> 目くらまし効果時間（ターン） </summary>
	private float blindTime;
	/// <summary> 目くらまし開始時のターン数 </summary>
	private int blindTurn;
	/// <summary> 目くらまし効果変動率 </summary>
	private float blindRate;
	/// <summary> 目くらましの効果変動確率（持っているスキルはこっち） </summary>
	private float blindRatePer = 1.0f;
	/// <summary> スロウ効果時間（ターン） </summary>
	private float slowTime;
	/// <summary> スロウ開始時のターン数 </summary>
	private int slowTurn;
	/// <summary> スロウ効果変動率 </summary>
	private float slowRate;
	/// <summary> スキルブロック効果時間（ターン） </summary>
	private float skillBanTime;
	/// <summary> スキルブロック開始時のターン数 </summary>
	private int skillBanTurn;
	/// <summary> マインドブロック効果時間（ターン） </summary>
	private float mindBanTime;
	/// <summary> マインドブロック開始時のターン </summary>
	private float mindBanTurn;
	/// <summary> 回復禁止効果時間（ターン） </summary>
	private float healBanTime;
	/// <summary> 回復禁止開始時のターン </summary>
	private float healBanTurn;
	/// <summary> バフ状態のリスト </summary>
	private List<BuffStatus> buffList;
	/// <summary> バフ状態のキュー </summary>
	private Queue<BuffStatus> messageQueue;
	/// <summary> バフチェック用のウエイトカウンター </summary>
	private float buffQueueWaitCounter;
	/// <summary> 結果発表の間隔ウエイトカウンター </summary>
	private float buffMessageWaitCounter;
	/// <summary> アイコン管理リスト </summary>
	private List<Tuple<bool, StatusIconType>> iconList = new List<Tuple<bool, StatusIconType>>();
	
	/// <summary>
	/// 挑発しているキャラ
	/// </summary>
	public CharaBehavior ProvokeChara {
	    get { return this.provokeChara; }
	    set { this.provokeChara = value; }
	}
	/// <summary>
	/// 麻痺されているかどうか
	/// </summary>
	public bool IsParalyzed {
		get {
			return (paralyzedTime > 0.0f);
		}
	}
	/// <summary>
	/// 毒状態かどうか
	/// </summary>
	public bool IsPoison {
		get {
			return (poisonList.Count > 0);
		}
	}
	/// <summary>
	/// 毒スタック数
	/// </summary>
	public int PoisonNum {
		get {
			return poisonList.Count;
		}
	}
	/// <summary>
	/// スパーク状態かどうか
	/// </summary>
	public bool IsSpark {
		get {
			return (sparkList.Count > 0);
		}
	}
	/// <summary>
	/// スパークスタック数
	/// </summary>
	public int SparkNum {
		get {
			return sparkList.Count;
		}
	}
	/// <summary>
	/// 目くらまし状態かどうか
	/// </summary>
	public float BlindRate {
		get {
			// A negative stored rate reads as 0.
			return Mathf.Max(blindRate, 0.0f);
		}
	}
	public float BlindRatePer {
		get {
			// The rate is clamped to 0 through 1. Its default and reset value of 1.0 counts as no
			// blind chance.
			return Mathf.Clamp(blindRatePer, 0.0f, 1.0f);
		}
	}
	public bool IsBlind {
		get {
			// Blind is active when a positive rate is set or the chance lies strictly between 0
			// and 1. The reset values, rate 0 and chance 1, read as not blind, and so does a
			// chance of exactly 0.
			if (BlindRate > 0.0f) {
				return true;
			} else if ((BlindRatePer > 0.0f) && (BlindRatePer < 1.0f)) {
				return true;
			}
			return false;
		}
	}
	/// <summary>
	/// スロウ状態かどうか
	/// </summary>
	public float SlowRate {
		get {
			// The rate is clamped to 0 through 1, so a stored 1.5 reads as 1. Any value above 0
			// means slowed.
			return Mathf.Clamp(slowRate, 0.0f, 1.0f);
		}
	}
	/// <summary>
	/// スキルブロック状態かどうか
	/// </summary>
	public bool IsSkillBan {
		get {
			return (skillBanTime > 0.0f);
		}
	}
	/// <summary>
	/// マインドブロック状態かどうか
	/// </summary>
	public bool IsMindBan {
		get {
			return (mindBanTime > 0.0f);
		}
	}
	/// <summary>
	/// 回復禁止状態かどうか
	/// </summary>
	public bool IsHealBan {
		get {
			return (healBanTime > 0.0f);
		}
	}
	/// <summary>
	/// バフステータスの数
	/// </summary>
	public int BuffNum {
	    // Counts only the buff messages still waiting in buffList, not the ones already moved to
	    // messageQueue.
	    get { return buffList.Count; }
	}
	/// <summary>
	/// 異常状態中かどうか
	/// </summary>
	public bool IsAbnormalStatus {
	    // Any single active ailment makes this true, and so does a set provoker. Pending buff
	    // messages do not count.
	    get {
	        if (IsParalyzed) {
                return true;
            }
            if (IsPoison) {
                return true;
            }
            if (IsSpark) {
                return true;
            }
            if (IsBlind) {
                return true;
            }
            if (SlowRate > 0.0f) {
                return true;
            }
            if (IsSkillBan) {
                return true;
            }
            if (IsMindBan) {
                return true;
            }
            if (IsHealBan) {
                return true;
            }
            if (provokeChara != null) {
                return true;
            }
            return false;
        }
    }
	/// <summary>
	/// 残りの麻痺ターン数
	/// </summary>
	public int RemainingParalyzedTurn {
		get {
			// Duration minus elapsed turns, truncated. Paralysis of 3 turns set on turn 5 reads 2
			// on turn 6 and 0 on turn 8. After a reset both fields are zero, so the value becomes
			// the negated current turn.
			return (int)(paralyzedTime - (cb.pvpCharaAction.Param.Turn - paralyzedTurn));
		}
	}
	/// <summary>
	/// 残りの目くらましターン数
	/// </summary>
	public int RemainingBlindTurn {
		get {
			// Same duration-minus-elapsed formula as RemainingParalyzedTurn, applied to blind.
			return (int)(blindTime - (cb.pvpCharaAction.Param.Turn - blindTurn));
		}
	}
	/// <summary>
	/// 残りのスロウターン数
	/// </summary>
	public int RemainingSlowTurn {
		get {
			// Same formula for slow.
			return (int)(slowTime - (cb.pvpCharaAction.Param.Turn - slowTurn));
		}
	}
	/// <summary>
	/// 残りのスキルブロックターン数
	/// </summary>
	public int RemainingSkillBanTurn {
		get {
			// Same formula for skill ban.
			return (int)(skillBanTime - (cb.pvpCharaAction.Param.Turn - skillBanTurn));
		}
	}
	/// <summary>
	/// 残りのマインドブロックターン数
	/// </summary>
	public int RemaningMindbanTurn {
		get {
			// Same formula for mind ban. Its start turn is stored as a float.
			return (int)(mindBanTime - (cb.pvpCharaAction.Param.Turn - mindBanTurn));
		}
	}
	/// <summary>
	/// 残りの回復禁止ターン数
	/// </summary>
	public int RemaningHealBanTurn {
		get {
			// Same formula for heal ban.
			return (int)(healBanTime - (cb.pvpCharaAction.Param.Turn - healBanTurn));
		}
	}

	/// <summary>
	/// Only the owner is required. Durations left unset start at the default 0, so no ailment is
	/// active.
	/// </summary>
	public PVPCharaStatusEffect(CharaBehavior cb) {
		this.cb = cb;
		provokeChara = null;
		paralyzedTurn = 0;
		buffQueueWaitCounter = 0.0f;
		buffMessageWaitCounter = 0.0f;
		buffList = new List<BuffStatus>();
		messageQueue = new Queue<BuffStatus>();
		slowRate = 0.0f;
	}
	
	/// <summary>
	/// 更新処理
	/// </summary>
	public void Update() {
		// Only the timed buff display advances per frame. Turn-based expiry lives in AllEndCheck.
		UpdateBuffQueue();
	}
	/// <summary>
	/// 状態変化を行ったキャラの経過ターン数が経過し状態終了していないか確認する
	/// </summary>
	public void AllEndCheck() {
		// Poison deals its damage inside PoisonEndCheck. Spark damage is dealt separately by
		// ExecSparkDamage.
		ParalyzedEndCheck();
		PoisonEndCheck();
		SparkEndCheck();
		BlindEndCheck();
		SlowEndCheck();
		SkillBanEndCheck();
		MindBanEndCheck();
		HealBanEndCheck();
	}
	/// <summary>
	/// 効果を全てリセット
	/// </summary>
	public void ResetAll(bool dead) {
		// dead is used only by ResetSkillBan, to decide whether to restore the skill UI.
		ResetParalyzed();
		ResetPoison();
		ResetSpark();
		ResetBlind();
		ResetSlow();
		ResetSkillBan(dead);
		ResetMindBan();
		ResetHealBan();
		ResetProvoke();
	}
	/// <summary>
	/// 挑発をリセット
	/// </summary>
	public void ResetProvoke() {
        // The early return means the KeepEffect removal and the marker refresh run only when a
        // provoker was set.
        if (provokeChara == null) {
            return;
        }
        provokeChara = null;
        cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.PROVOKE);
        // After the provoker is cleared, the selectable-target markers are rebuilt.
        PVPWaveManager.Inst.CharaActionManager.ResetSelectableCharaMarker();
    }
    /// <summary>
    /// 麻痺を発生させる
    /// </summary>
    /// <param name="time">継続時間</param>
    public void SetParalyzed(float time) {
		// A new paralysis overwrites the duration and start turn instead of adding to them.
		paralyzedTime = time;
		paralyzedTurn = cb.pvpCharaAction.Param.Turn;
		cb._animInfo.SetState(eCharaState.Stun);
		SetBuffEffect(StatusMessage.eStatusType.Stun);
		// AnimOff true makes a reapplied effect stop its already registered icon's expiry
		// animation. The same holds in the other Set methods.
		SetIconData(StatusIconType.Paralyze, false, true);
        cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.STUN);
    }
    /// <summary>
    /// 麻痺をリセット
    /// </summary>
    public void ResetParalyzed() {
		// A character that is not paralyzed returns here, so its animation state is not forced
		// back to Wait.
		if (paralyzedTime <= 0.0f) {
			return;
		}
		
		paralyzedTime = 0.0f;
		paralyzedTurn = 0;
		cb._animInfo.SetState(eCharaState.Wait);
		cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.STUN);
	}
	/// <summary>
	/// 毒を発生させる
	/// </summary>
	/// <param name="time">効果時間</param>
	/// <param name="damage">毒ダメージ</param>
	/// <param name="num">スタック分布</param>
	/// <param name="attacker">攻撃者</param>
	public void SetPoison(float time, float damage, int num, CharaBehavior attacker) {
		// The POISON KeepEffect entry is added only for the first stack and removed only once, in
		// ResetPoisonIcon.
		if (!IsPoison) {
		    cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.POISON);
		}
		SetBuffEffect(StatusMessage.eStatusType.Poison);
		// Each stack adds its own icon entry (overlap true) and its own record. Two new stacks on
		// top of one existing stack give three icons and three records. A num of 0 still queues
		// the poison message.
		for (int i = 0; i < num; ++i) {
			SetIconData(StatusIconType.Poison, true);
			poisonList.Add(new PoiSonData(cb.pvpCharaAction.Param.Turn, time, damage, attacker));
		}
	}
	/// <summary>
	/// 毒アイコンリセット
	/// </summary>
	public void ResetPoisonIcon() {
	    // Removes every poison icon at once, whatever the number of stacks.
	    iconList.RemoveAll((t) =>  { return t.Item2 == StatusIconType.Poison; });
        cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.POISON);
    }
    /// <summary>
    /// 毒をリセット
    /// </summary>
    public void ResetPoison() {
		// Each record is zeroed, the list is emptied, and the icons and KeepEffect entry go with
		// them.
		foreach (PoiSonData poison in poisonList) {
			poison.time = 0;
			poison.turn = 0;
			poison.attacker = null;
			poison.damage = 0;
		}
		poisonList.Clear();
		ResetPoisonIcon();
	}
	/// <summary>
	/// 現在の毒スタック分の毒アイコン数を取得する
	/// </summary>
	public int GetPoisonIconNum() {
		// Because every poison stack adds one icon entry, this normally matches PoisonNum.
		List<Tuple<bool, StatusIconType>> pl = iconList.FindAll((t) => { return t.Item2 == StatusIconType.Poison; });
		if (pl != null) {
			return (pl.Count);
		}
		return 0;
	}
	/// <summary>
	/// スパークを発生させる
	/// </summary>
	/// <param name="time">効果時間</param>
	/// <param name="damage">スパークダメージ</param>
	/// <param name="num">スタック分布</param>
	/// <param name="attacker">攻撃者</param>
	public void SetSpark(float time, float damage, int num, CharaBehavior attacker) {
		// Stacks in the same way as SetPoison: one KeepEffect entry, one icon and one record per
		// stack.
		if (!IsSpark) {
		    cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.SPARK);
		}
		SetBuffEffect(StatusMessage.eStatusType.Spark);
        for (int i = 0; i < num; ++i) {
			SetIconData(StatusIconType.Spark, true);
			sparkList.Add(new SparkData(cb.pvpCharaAction.Param.Turn, time, damage, attacker));
		}
	}
	/// <summary>
	/// スパークアイコンをリセット
	/// </summary>
	public void ResetSparkIcon() {
	    // Removes every spark icon at once.
	    iconList.RemoveAll((t) =>  { return t.Item2 == StatusIconType.Spark; });
        cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.SPARK);
    }
    /// <summary>
    /// スパークをリセット
    /// </summary>
    public void ResetSpark() {
		foreach (SparkData spark in sparkList) {
			spark.time = 0;
			spark.turn = 0;
			spark.attacker = null;
			spark.damage = 0;
		}
		sparkList.Clear();
		ResetSparkIcon();
	}
	/// <summary>
	/// 現在のスパークスタック分のスパークアイコン数を取得する
	/// </summary>
	public int GetSparkIconNum() {
		// Counts the spark icon entries, one per stack.
		List<Tuple<bool, StatusIconType>> sl = iconList.FindAll((t) => { return t.Item2 == StatusIconType.Spark; });
		if (sl != null) {
			return (sl.Count);
		}
		return 0;
	}
	/// <summary>
	/// 目くらましを発生させる
	/// </summary>
	/// <param name="time">継続時間</param>
	/// <param name="rate">減少効果変動率</param>
	public void SetBlind(float time, float rate, float rateper) {
		// The rate is always overwritten. The chance is replaced only when rateper is above 0, so
		// SetBlind(2, 0, 0) keeps the earlier chance, which is 1.0 after a reset.
		blindRate = rate;
		if (rateper > 0f) {
			blindRatePer = rateper;
		}
		blindTime = time;
		blindTurn = cb.pvpCharaAction.Param.Turn;
		SetBuffEffect(StatusMessage.eStatusType.Blind);
		SetIconData(StatusIconType.Blind, false, true);
	    cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.BLIND);
    }
    /// <summary>
    /// 目くらましをリセット
    /// </summary>
    public void ResetBlind() {
		// Unlike ResetParalyzed, this runs without checking whether blind was active and restores
		// the chance to 1.0.
		blindRate = 0f;
		blindRatePer = 1.0f;
		blindTime = 0f;
		blindTurn = 0;
	    cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.BLIND);
    }
    /// <summary>
    /// スロウを発生させる
    /// </summary>
    /// <param name="time">継続時間</param>
    /// <param name="rate">減少効果変動率</param>
    public void SetSlow(float time, float rate) {
		// A new slow overwrites the rate, duration and start turn.
		slowRate = rate;
		slowTime = time;
		slowTurn = cb.pvpCharaAction.Param.Turn;
		SetBuffEffect(StatusMessage.eStatusType.Slow);
		SetIconData(StatusIconType.Slow, false, true);
	    cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.SLOW);
    }
    /// <summary>
    /// スロウをリセット
    /// </summary>
    public void ResetSlow() {
		slowTurn = 0;
		slowTime = 0f;
		slowRate = 0f;
	    cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.SLOW);
    }
    /// <summary>
    /// スキルブロックを発生させる
    /// </summary>
    /// <param name="time">継続時間</param>
    public void SetSkillBan(float time) {
		// A new skill ban overwrites the duration and start turn.
		skillBanTime = time;
		skillBanTurn = cb.pvpCharaAction.Param.Turn;
		SetBuffEffect(StatusMessage.eStatusType.SkillBan);
		SetIconData(StatusIconType.SkillBan, false, true);
	    cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.SKILL_BAN);
    }
    /// <summary>
    /// スキルブロックをリセット
    /// </summary>
    /// <param name="dead">キャラが死んでいたか</param>
    public void ResetSkillBan(bool dead) {
		skillBanTurn = 0;
		skillBanTime = 0f;
	    cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.SKILL_BAN);
        // The skill UI is re-enabled only for a living player character that is the current
        // CharaManager character.
        if (!dead && cb._charaParamInfo.IsPlayerChara && cb == CharaManager.Current) {
            PVPInterfaceManager.Inst.ChangeCharaSkillUI(cb, true);
        }
    }
    /// <summary>
    /// マインドブロックを発生させる
    /// </summary>
    /// <param name="time">継続時間</param>
    public void SetMindBan(float time) {
		// A new mind ban overwrites the duration and start turn.
		mindBanTime = time;
		mindBanTurn = cb.pvpCharaAction.Param.Turn;
		SetBuffEffect(StatusMessage.eStatusType.MindBan);
		SetIconData(StatusIconType.MindBan, false, true);
	    cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.MIND_BAN);
    }
    /// <summary>
    /// マインドブロックをリセット
    /// </summary>
    public void ResetMindBan() {
		mindBanTurn = 0f;
		mindBanTime = 0f;
	    cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.MIND_BAN);
    }
    /// <summary>
    /// 回復禁止を発生させる
    /// </summary>
    /// <param name="time">継続時間</param>
    public void SetHealBan(float time) {
		// A new heal ban overwrites the duration and start turn.
		healBanTime = time;
		healBanTurn = cb.pvpCharaAction.Param.Turn;
		SetBuffEffect(StatusMessage.eStatusType.HealBan);
		SetIconData(StatusIconType.HealBan, false, true);
	    cb.pvpCharaAction.KeepEffect.AddKeepData(CharaStatus.KeepEffectType.HEAL_BAN);
    }
    /// <summary>
    /// 回復禁止をリセット
    /// </summary>
    public void ResetHealBan() {
		healBanTurn = 0f;
		healBanTime = 0f;
	    cb.pvpCharaAction.KeepEffect.RemoveKeepData(CharaStatus.KeepEffectType.HEAL_BAN);
    }
    /// <summary>
    /// ステータスを変えるスキルや条件を判別し、バフステータステンプレート生成
    /// </summary>
    /// <param name="type"></param>
    /// <param name="skillType"></param>
    public void SetBuffEffect(StatusMessage.eStatusType type, StatusMessage.eSkillType skillType = StatusMessage.eSkillType.None) {
        // A character whose move type is SHIP gets no buff messages at all.
        if (cb != null && cb._battleParamInfo != null && cb._battleParamInfo.moveType == MOVE_TYPE.SHIP) {
            return;
        }
        BuffStatus bs = new BuffStatus { statusType = type, skillType = skillType };
        // Entries caused by a Leader skill jump to the front of the list, so they are shown before
        // the others already waiting.
        if (bs.skillType == StatusMessage.eSkillType.Leader) {
            buffList.Insert(0, bs);
        } else {
            buffList.Add(bs);
        }
    }
	/// <summary>
	/// アイコンデータの登録
	/// </summary>
	/// <param name="icon">登録するデータ</param>
	/// <param name="overlap">重複の可否をする</param>
	/// <param name="AnimOff">既に登録済みのときアニメーションを止めるか</param>
	public void SetIconData(StatusIconType icon, bool overlap = false, bool AnimOff = false) {
		// With overlap, an entry is added even when one of the same type exists, which is how
		// stack icons pile up. Otherwise each type keeps a single entry, and AnimOff clears that
		// entry's animation flag. The whole list is then pushed to the status gauge.
		if (overlap) {
			iconList.Add(new Tuple<bool, StatusIconType>(false, icon));
		} else {
			Tuple<bool, StatusIconType> i = iconList.Find((t) => { return t.Item2 == icon; });
			if (i == null) {
				iconList.Add(new Tuple<bool, StatusIconType>(false, icon));
			} else if (AnimOff) {
				i.Item1 = false;
			}
		}
		if (cb._statusGauge != null) {
			cb._statusGauge.UpdatePVPBuffIcon(iconList);
		}
    }
	/// <summary>
	/// アイコンデータの削除処理
	/// </summary>
	/// <param name="icon">削除対象データ</param>
	public void RemoveIconData(StatusIconType icon) {
		Tuple<bool, StatusIconType> i = iconList.Find((t) => { return t.Item2 == icon; });
		// Only the first matching entry is removed, and the gauge is refreshed only when something
		// was actually removed.
		if (iconList.Remove(i)) {
			if (cb._statusGauge != null) {
				cb._statusGauge.UpdatePVPBuffIcon(iconList);
			}
		}
	}
	/// <summary>
	/// アイコンアニメーションを開始させる
	/// </summary>
	/// <param name="icon">開始させるアニメーションデータ</param>
	public void IconAnimStart(StatusIconType icon) {
		// Marks the first entry of this type that is not yet animating, so for stacked icons each
		// call animates one more stack.
		Tuple<bool, StatusIconType> i = iconList.Find((t) => { return t.Item2 == icon && !t.Item1; });
		if (i != null) {
			i.Item1 = true;
		}
    }
	/// <summary>
	/// バフステータスをStatusGaugeに渡してアニメーションさせる。
	/// </summary>
	/// <param name="type">ステータスが変化する原因を渡してアニメーションを決定する</param>
	/// <param name="skillType"></param>
	public void SetResultBuff(StatusMessage.eStatusType type, StatusMessage.eSkillType skillType = StatusMessage.eSkillType.None) {
		if (cb._statusGauge == null) {
			return;
		}
		// With no status gauge, nothing is shown.
		cb._statusGauge.ShowResultBuff(type, skillType);
	}
	/// <summary>
	/// スパークダメージを実行
	/// </summary>
	public void ExecSparkDamage() {
		// A stack is skipped the first time this runs after it was added. After that it deals its
		// damage times the owner's spark reduction, truncated: 100 × 0.8 deals 80.
		foreach (SparkData spark in sparkList) {
			if (spark.first) {
				spark.first = false;
				continue;
			}
			int sparkdamage = (int)(spark.damage * cb._battleParamInfo.abilityData.GetSparkReduction());
            PVPCharaAttack.AttackOther(cb, sparkdamage, Constants.AddAttackFlag(0, ATTACK_FLAG.SPARK), null, spark.attacker);
		}
	}

	/// <summary>
	/// 麻痺終了チェック
	/// </summary>
	void ParalyzedEndCheck() {
		if (paralyzedTime > 0.0f) {
			// progress counts whole turns elapsed. A 3-turn effect set on turn 10 starts its icon
			// animation on turn 12 (progress 2) and ends on turn 13.
			float progress = cb.pvpCharaAction.Param.Turn - paralyzedTurn;
			if (progress >= paralyzedTime) {
				ResetParalyzed();
			} else {
				if (progress == paralyzedTime - 1) {
					IconAnimStart(StatusIconType.Paralyze);
				}
			}
		}
	}
	/// <summary>
	/// 毒終了チェック
	/// </summary>
	void PoisonEndCheck() {
		// Expired stacks are only marked with time 0 inside the loop and removed after it, because
		// removing items from a List during foreach throws.
		foreach (PoiSonData poison in poisonList) {
			if (poison.time > 0.0f) {
				float progress = cb.pvpCharaAction.Param.Turn - poison.turn;
				if (progress >= poison.time) {
					poison.time = 0f;
					poison.turn = 0;
					poison.damage = 0;
				} else {

				    // Damage is the stack's damage times the owner's poison reduction, truncated:
				    // 50 × 0.5 deals 25. Every check below the duration deals damage, including
				    // one made on the turn the poison was set.
				    float poisondamage = poison.damage * cb._battleParamInfo.abilityData.GetPoisonReduction();
				    int poisondamage2 = (int) poisondamage;
				    var attackFlag = Constants.AddAttackFlag(0, ATTACK_FLAG.POISON);
				    PVPCharaAttack.AttackOther(cb, poisondamage2, attackFlag, null, poison.attacker);
                    if (progress == poison.time - 1) {
                        IconAnimStart(StatusIconType.Poison);
                    }
				}
			}
		}
        
        // Marked stacks, and any stack created with a duration of 0, are removed here.
        int removeNum = poisonList.RemoveAll((t) => { return t.time == 0f; });		// 毒解除処理
		if (removeNum > 0) {														// 毒効果切れ数が１以上のとき
			// The icons and the KeepEffect entry go only when the last stack has expired.
			if (poisonList.Count == 0) {											// 毒効果の数が０のとき
                ResetPoisonIcon();													// 毒アイコン解除
			}
		}
	}
	/// <summary>
	/// スパーク終了チェック
	/// </summary>
	void SparkEndCheck() {
		// Spark expiry works like poison but deals no damage here.
		foreach (SparkData spark in sparkList) {
			if (spark.time > 0.0f) {
				float progress = cb.pvpCharaAction.Param.Turn - spark.turn;
				if (progress >= spark.time) {
					spark.time = 0f;
					spark.turn = 0;
					spark.damage = 0;
					
				} else {
					if (progress == spark.time - 1) {
						IconAnimStart(StatusIconType.Spark);
					}
				}
			}
		}

		int removeNum = sparkList.RemoveAll((t) => { return t.time == 0f; });		// スパーク解除処理
		if (removeNum > 0) {														// スパーク効果切れ数が１以上のとき
			if (sparkList.Count == 0) {												// スパーク効果の数が０のとき
                ResetSparkIcon();													// スパークアイコン解除
			}
		}
	}
	/// <summary>
	/// 目くらまし終了チェック
	/// </summary>
	void BlindEndCheck() {
		// Expiry and the final-turn icon animation follow the same turn arithmetic as paralysis.
		if (blindTime > 0.0f) {
			float progress = (cb.pvpCharaAction.Param.Turn - blindTurn);
			if (progress >= blindTime) {
				ResetBlind();
			} else {
				if (progress == blindTime - 1) {
					IconAnimStart(StatusIconType.Blind);
				}
			}
		}
	}
	/// <summary>
	/// スロウ終了チェック
	/// </summary>
	void SlowEndCheck() {
		// Same expiry check for slow.
		if (slowTime > 0.0f) {
			float progress = cb.pvpCharaAction.Param.Turn - slowTurn;
			if (progress >= slowTime) {
				ResetSlow();
			} else {
				if (progress == slowTime - 1) {
					IconAnimStart(StatusIconType.Slow);
				}
			}
		}
	}
	/// <summary>
	/// スキルブロック終了チェック
	/// </summary>
	void SkillBanEndCheck() {
		// Expiry passes dead as false, so the current player character can get its skill UI back.
		if (skillBanTime > 0.0f) {
			float progress = cb.pvpCharaAction.Param.Turn - skillBanTurn;
			if (progress >= skillBanTime) {
				ResetSkillBan(false);
			} else {
				if (progress == skillBanTime - 1) {
					IconAnimStart(StatusIconType.SkillBan);
				}
			}
		}
	}
	/// <summary>
	/// マインドブロック終了チェック
	/// </summary>
	void MindBanEndCheck() {
		// Same expiry check for mind ban.
		if (mindBanTime > 0.0f) {
			float progress = cb.pvpCharaAction.Param.Turn - mindBanTurn;
			if (progress >= mindBanTime) {
				ResetMindBan();
			} else {
				if (progress == mindBanTime - 1) {
					IconAnimStart(StatusIconType.MindBan);
				}
			}
		}
	}
	/// <summary>
	/// 回復禁止終了チェック
	/// </summary>
	void HealBanEndCheck() {
		// Same expiry check for heal ban.
		if (healBanTime > 0.0f) {
			float progress = cb.pvpCharaAction.Param.Turn - healBanTurn;
			if (progress >= healBanTime) {
				ResetHealBan();
			} else {
				if (progress == healBanTime - 1) {
					IconAnimStart(StatusIconType.HealBan);
				}
			}
		}
	}
	/// <summary>
	/// バフキューの更新
	/// 状態変化を１つずつチェックして結果発表用のキューに入れ込む
	/// </summary>
	void UpdateBuffQueue() {
		// While the wave info animation plays, both timers pause and nothing is dequeued.
		if (PVPInterfaceManager.Inst.WaveInfoAnimPlaying) {										// ウェーブ情報アニメ表示中のとき
			return;
		}
        // Every 0.6 seconds the front buff moves to messageQueue and plays its effect. Its message
        // follows 0.4 seconds later, or in the same frame when no effect name is mapped to its
        // type.
        if (buffQueueWaitCounter <= 0.0f) {
			if (buffList.Count > 0) {
				BuffStatus buffStatus = buffList[0];
				buffMessageWaitCounter = 0.4f;
				if (CharaStatus.typeEffectName.ContainsKey(buffStatus.statusType)) {
					cb.pvpCharaAction.KeepEffect.ExecBuffEffect(CharaStatus.typeEffectName[buffStatus.statusType], false);
				} else {
					buffMessageWaitCounter = 0f;
				}
				messageQueue.Enqueue(buffStatus);
				buffList.Remove(buffStatus);
				buffQueueWaitCounter = 0.6f;
			}
        } else {
            buffQueueWaitCounter -= Time.deltaTime;
        }
        // buffMessageWaitCounter is not reset when a message is dequeued, so a backlog drains at
        // one message per frame once the counter reaches 0.
        if (buffMessageWaitCounter <= 0.0f) {
			if (messageQueue.Count > 0) {
				BuffStatus status = messageQueue.Dequeue();
				SetResultBuff(status.statusType, status.skillType);
			}
        } else {
            buffMessageWaitCounter -= Time.deltaTime;
        }
    }
}

/*
 * Holds one battle character's per-fight flags and answers whether it may use its mind ability or
 * each skill slot right now. Each skill gate pairs CheckExecSkillConditions with a cost check. The
 * conditions cover the slot's skill id, the character's own state, and the battle managers' pause
 * and phase flags, while the cost check asks the player or PVP enemy manager for mana. CanExecMind
 * runs a similar chain of gates of its own. Init resets per-fight state, while the role flags set
 * by the constructor stay untouched.
 */
using UnityEngine;

public class CharaParam {
	/****************************************/
	/*! \brief PUBLIC 変数	*/
	/****************************************/
	public eCharaType		type;				//! キャラクター種別

	public Vector3			startPos;			//! 初期位置

	public CharaBehavior	attackTarget;		//! 攻撃対象のキャラ
	public CharaBehavior	_searchAttack;		//! 攻撃対象取得に使用するワーク

	public int				index;
	public eCharaState		isStateReq;			//	ステート変更リクエスト
	public string			isStateReqMotionName;//	ステート変更リクエスト時のモーションの名称
	public bool				isDownReq;			//! ダウンリクエスト

	public bool				isActive;			//! バトルステップがバトル中かどうか

	/// <summary>
	/// While set, this blocks CanExecMind and, outside PVP, every skill gate; Init does not reset
	/// it.
	/// </summary>
	public bool				skillRequest;

	/// <summary>
	/// Blocks the same gates as skillRequest, and Init also leaves it as it is.
	/// </summary>
	public bool				mindRequest;		//! 思念陣リクエスト

	public bool				isCutinEventCalled;

	/// <summary>
	/// Read only outside PVP, where it blocks a new skill while one is running.
	/// </summary>
	public bool				isSkillBehaviorActive;	//! スキルのbehavior実行中かどうか

	/// <summary>
	/// Accumulated hit-rate bonus, raised by UpdateSkillHitRate and reset to 0 by Init.
	/// </summary>
	public float			skillHitUpVal;

	public bool				isSearchAdd;		//! 自分を対象が攻撃対象を探している場合の上乗せ処理を適用中かどうか

	public bool				isLeader;

	public bool				isGuardian;			//! ガーディアンか

	public bool				isHelpAttacker;		//! 救援キャラか

	public bool				isBattleShipAttacker;
	/****************************************/
	/*! \brief スキルの発動タイプ列挙型	*/
	/****************************************/
	public enum SkillType
	{
		Current,	//! 現在装備しているスキル
		Normal,		//! ノーマルスキル
		Omega,		//! オメガスキル
		Combi		//! コンビスキル
	}

	private CharaBehavior	myBehavior;

	/// <summary>
	/// Stores the behaviour that every check reads; type, index and startPos keep their defaults
	/// here.
	/// </summary>
	public CharaParam(CharaBehavior chr) {
		myBehavior = chr;
		isStateReq = eCharaState.None;
		isDownReq = false;
		isLeader = false;
		isGuardian = false;
		isHelpAttacker = false;
		isBattleShipAttacker = false;
	}

    /// <summary>
    ///  自分がプレイヤーかどうか
    /// </summary>
    public bool IsPlayerChara
    {
		get {
			return type == eCharaType.PLAYER;
		}
	}

    /// <summary>
    /// 自分がエネミーかどうか
    /// </summary>
    public bool IsEnemyChara
    {
		get {
			return type == eCharaType.ENEMY;
		}
	}

    /// <summary>
    /// ターゲットのキャラクタータイプ
    /// </summary>
    public eCharaType TargetCharaType
    {
		get {
			// Any type other than PLAYER, ENEMY included, targets PLAYER.
			return type == eCharaType.PLAYER ? eCharaType.ENEMY : eCharaType.PLAYER;
		}
	}

    public bool CanExecMind {
		get {
			// Each manager test passes when that manager's Get() returns null, so only an existing
			// manager in the wrong phase or paused blocks.
			if(BattleManager.Get() != null && !BattleManager.Get().IsBattleSequence) { return false; }	// 通常バトル処理中でないならfalse
			if(EnemyManager.Get() != null && !EnemyManager.Get().IsBattleMode) { return false; }		// 敵がイン状態になっていないならfalse
			if(myBehavior._battleParamInfo.mind.id < 0) { return false; }	// 思念陣を持っていないならfalse
			if(IsNgState()) { return false; }	// NGステート判定
			if(skillRequest) { return false; }	// スキル使いたいならだめ
			if(mindRequest) { return false; }	// 思念陣使いたいならだめ
			if(BattleManager.Get() != null && BattleManager.Get().IsSkillPause) { return false; }		// スキル中はだめ
			if(BattleManager.Get() != null && BattleManager.Get().IsGamePause) { return false; }		// 動いてないときはだめ
			// PVP関連
			if (BattleDataManager.battle.rule.isPVP) {
				if(PVPBattleManager.Inst != null && !PVPBattleManager.Inst.IsBattleSequence) { return false; }	// 通常バトル処理中でないならfalse
				if(PVPWaveManager.Inst != null && !PVPWaveManager.Inst.IsBattleMode) { return false; }		// 敵がイン状態になっていないならfalse
				if(PVPBattleManager.Inst != null && PVPBattleManager.Inst.SkillPause) { return false; }		// スキル中はだめ
				if(PVPBattleManager.Inst != null && PVPBattleManager.Inst.GamePause) { return false; }		// 動いてないときはだめ

				if (myBehavior.pvpCharaAction.StatusEffect.IsMindBan) { return false; }	// 思念陣封印がかかっていたら駄目
			}
			// バトルシップ救援
			if (PVPPlayerBattleShipAttackManager.IsExec() || PVPPlayerBattleShipAttackManager.IsAttackActionReserve()) {
				return false;
			}
			if (PVPEnemyBattleShipAttackManager.IsExec() || PVPEnemyBattleShipAttackManager.IsAttackActionReserve()) {
				return false;
			}
			if(myBehavior._battleParamInfo.helperType == HelperType.Guest) { return false; }	// ゲストだめ
			if(!myBehavior._battleParamInfo.isMindExec) { return false; }
			if(myBehavior._isHitStopping) { return false; }

            BattleShip.RecoverStatus rsInfo = PlayerManager.Get().GetRecoverStatus(myBehavior);
            // A character whose on-board timer is still above 0 cannot use its mind ability.
            if(rsInfo != null && rsInfo.OnBoardTimer > 0f) { return false; }

			// EXブレイク、Or、交戦中は出さない
			if (myBehavior.IsExecExBehavior()) { return false; }

			return true;
		}
	}

    /// <summary>
    ///  指定したスキルを撃てるか
    /// </summary>
    public bool CanExecSkill {
		get {
			// Conditions are tested first, so the mana check runs only once the Current slot's id
			// and the character's state allow it.
			if(!CheckExecSkillConditions()) { return false; }
			if(!CheckSkillCost()) { return false; }
			return true;
		}
	}

    /// <summary>
    /// ノーマルスキルを撃てるか
    /// </summary>
    public bool CanExecSkillNormal {
		get {
			if(!CheckExecSkillConditions(SkillType.Normal)) { return false; }
			if(!CheckSkillCostNormal()) { return false; }
			return true;
		}
	}

    /// <summary>
    /// オメガスキルを撃てるか
    /// </summary>
    public bool CanExecSkillOmega {
		get {
			if(!CheckExecSkillConditions(SkillType.Omega)) { return false; }
			if(!CheckSkillCostOmega()) { return false; }
			return true;
		}
	}

    /// <summary>
    /// コンビスキルを撃てるか
    /// </summary>
    public bool CanExecSkillCombi {
		get {
			if(!CheckExecSkillConditions(SkillType.Combi)) { return false; }
			if(!CheckSkillCostCombi()) { return false; }
			return true;
		}
	}

    /// <summary>
    /// コンビスキルを撃てるか(マナコストチェックを含まない)
    /// </summary>
    public bool CanExecSkillCombiNoCost {
		get {
			// Same as CanExecSkillCombi without the mana test, so it can be true while the stock
			// cannot pay.
			if(!CheckExecSkillConditions(SkillType.Combi)) { return false; }
			return true;
		}
	}

    /// <summary>
    /// 全チェック項目をデフォルト値に戻す
    /// </summary>
    public void Init()
    {
		// Resets target, request and hit-rate state. type, index, isActive, skillRequest,
		// mindRequest and the role flags isLeader, isGuardian, isHelpAttacker and
		// isBattleShipAttacker keep their values.
		isStateReq = eCharaState.None;
        isDownReq = false;

		isSkillBehaviorActive = false;
		isCutinEventCalled = false;

		attackTarget = null;

		skillHitUpVal = 0f;

		isSearchAdd = false;

		_searchAttack = null;
	}
	/// <summary>
	/// True when the character is dead, is in a Skill, Combi or Stun state, or has a pending down
	/// request; both the skill gates and the mind gate refuse then.
	/// </summary>
	public bool IsNgState()
    {
		if(!myBehavior.IsAlive()) { return true; }
		if (myBehavior._animInfo.state == eCharaState.Dead) { return true; }
		if (myBehavior._animInfo.state == eCharaState.Skill) { return true; }
		if (myBehavior._animInfo.state == eCharaState.Combi) { return true; }
		if (myBehavior._animInfo.state == eCharaState.Stun) { return true; }
		if (isDownReq) { return true; }		// ダウン中はダメ
		return false;
	}

    /// <summary>
    ///  スキルを撃てる状態か判定する
    /// </summary>
    public bool CheckExecSkillConditions(SkillType type_ = SkillType.Current)
    {
		// The chosen slot must hold a skill id above 0. Current reads the skill field, and each
		// other type reads its own slot.
		switch(type_)
        {
			case SkillType.Current:
				if (myBehavior._battleParamInfo.skill.id <= 0) { return false; }
				break;
			case SkillType.Normal:
				if (myBehavior._battleParamInfo.skill_normal.id <= 0) { return false; }
				break;
			case SkillType.Omega:
				if (myBehavior._battleParamInfo.skill_omega.id <= 0) { return false; }
				break;
			case SkillType.Combi:
				if (myBehavior._battleParamInfo.skill_combi.id <= 0) { return false; }
				break;
		}

		if(IsNgState()) { return false; }								// NGステートならダメ
		if (myBehavior._isHitStopping) { return false; }

		// EXブレイク、Or、交戦中は出さない
		if (myBehavior.IsExecExBehavior()) { return false; }

		if(myBehavior._battleParamInfo.helperType == HelperType.Guest) { return false; }	// ゲストだめ

		// PVP and normal battles gate differently. PVP checks the PVP managers and the skill-ban
		// effect but not the request flags. Normal battles check skillRequest, mindRequest,
		// isSkillBehaviorActive, the normal managers and the on-board timer.
		if (BattleDataManager.battle.rule.isPVP) {
			// PVP関連
			if(PVPBattleManager.Inst != null && !PVPBattleManager.Inst.IsBattleSequence) { return false; }	// 通常バトル処理中でないならfalse
			if(PVPWaveManager.Inst != null && !PVPWaveManager.Inst.IsBattleMode) { return false; }		// 敵がイン状態になっていないならfalse
			if(PVPBattleManager.Inst != null && PVPBattleManager.Inst.SkillPause) { return false; }		// スキル中はだめ
			if(PVPBattleManager.Inst != null && PVPBattleManager.Inst.GamePause) { return false; }		// 動いてないときはだめ

			if (myBehavior.pvpCharaAction.StatusEffect.IsSkillBan) { return false; }	// スキル封印がかかっていたら駄目
		} else {
			if(isSkillBehaviorActive) { return false; }
			if(skillRequest) { return false; }
			if(mindRequest) { return false; }

			if(BattleManager.Get() != null && !BattleManager.Get().IsBattleSequence) { return false; }	// 通常バトル処理中でないならfalse
			if(EnemyManager.Get() != null && !EnemyManager.Get().IsBattleMode) { return false; }		// 敵がイン状態になっていないならfalse
			if(BattleManager.Get() != null && BattleManager.Get().IsSkillPause) { return false; }		// スキル中はだめ
			if(BattleManager.Get() != null && BattleManager.Get().IsGamePause) { return false; }		// 動いてないときはだめ

            BattleShip.RecoverStatus rsInfo = PlayerManager.Get().GetRecoverStatus(myBehavior);
            if(rsInfo != null && rsInfo.OnBoardTimer > 0f) { return false; }
		}
		
		return true;
	}

    /// <summary>
    /// スキルのマナコスト条件を達成しているか判定する
    /// </summary>
    public bool CheckSkillCost()
    {
		// In PVP a player character pays from the PlayerManager stock with its skill's cost array.
		// Any other character is judged by PVPEnemyManager from the behaviour alone, not from the
		// slot's cost.
		if (BattleDataManager.battle.rule.isPVP)
        {
            if (IsPlayerChara)
            {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill.cost);
            }
			return PVPEnemyManager.Inst.HasEnoughMana(myBehavior);
		}
        else
        {
            // Outside PVP only player characters can pay, and every other character gets false.
            if (IsPlayerChara)
            {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill.cost);
            }
		}
		return false;
	}

    /// <summary>
    /// ノーマルスキルのマナコスト条件を達成しているか判定する
    /// </summary>
    public bool CheckSkillCostNormal()
    {
		// Same split as CheckSkillCost but reading the skill_normal cost. A PVP enemy gets the
		// same call for every slot, since the slot's cost is not passed.
		if (BattleDataManager.battle.rule.isPVP) {
			if(IsPlayerChara) {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill_normal.cost);
			} else {
				return PVPEnemyManager.Inst.HasEnoughMana(myBehavior);
			}
		} else {
			if(IsPlayerChara) {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill_normal.cost);
			}
		}
		return false;
	}

    /// <summary>
    /// オメガスキルのマナコスト条件を達成しているか判定する
    /// </summary>
    public bool CheckSkillCostOmega()
    {
		// Same split as CheckSkillCost, reading the skill_omega cost for player characters.
		if (BattleDataManager.battle.rule.isPVP) {
			if(IsPlayerChara) {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill_omega.cost);
			} else {
				return PVPEnemyManager.Inst.HasEnoughMana(myBehavior);
			}
		} else {
			if(IsPlayerChara) {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill_omega.cost);
			}
		}
		return false;
	}

    /// <summary>
    /// コンビスキルのマナコスト条件を達成しているか判定する
    /// </summary>
    public bool CheckSkillCostCombi()
    {
		// Same split as CheckSkillCost, reading the skill_combi cost for player characters.
		if (BattleDataManager.battle.rule.isPVP) {
			if(IsPlayerChara) {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill_combi.cost);
			} else {
				return PVPEnemyManager.Inst.HasEnoughMana(myBehavior);
			}
		} else {
			if(IsPlayerChara) {
                return PlayerManager.Get().HasEnoughMana(myBehavior._battleParamInfo.skill_combi.cost);
			}
		}
		return false;
	}
	/// <summary>
	/// Adds the per-use rate, then clamps the total to the range 0 to hitUpRateMax. With rate 0.1
	/// and max 0.25, calls give 0.1, 0.2, then 0.25 and stay there. A negative rate stops at 0, and
	/// the floor is applied last, so a negative max also ends at 0.
	/// </summary>
	public void UpdateSkillHitRate()
    {
		skillHitUpVal += myBehavior._battleParamInfo.skill.hitUpRate;
		if (skillHitUpVal > myBehavior._battleParamInfo.skill.hitUpRateMax) { skillHitUpVal = myBehavior._battleParamInfo.skill.hitUpRateMax; }
		if (skillHitUpVal < 0) { skillHitUpVal = 0; }
	}
}

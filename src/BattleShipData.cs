/*
 * Tracks one unit's skill readiness in PVP: how many times it has fired against a cap, the wait
 * before it may fire, and a charge counter. Readiness is judged either from PVPTurnManager's
 * per-side turn count or from charge_turn, which callers advance through ChargeTurn.
 */
using Battle;
using UnityEngine;

public class BattleShipData
{
  public const int SKILL_MAX_NUM = 1;

  private int attack_num;
  private bool attack_enable_flag;
  private int wait_turn;
  private int charge_turn;
  private int attack_max = SKILL_MAX_NUM;

  public BattleShipData ()
  {
  }

  public int AttackNum {
    get { return attack_num; }
    set { attack_num = value; }
  }

  public int AttackMax {
    get { return attack_max; }
  }

  public bool IsMax {
    get {
      if (attack_num >= attack_max) {
        return true;
      }
      return false;
    }
  }

  public bool IsAttackActionEnable {
    get { return attack_enable_flag; }
  }

  public int WaitTurn {
    get { return wait_turn; }
  }

  public int ChargeTurn {
    get { return charge_turn; }
    set { charge_turn = value; }
  }

  public void Init (int _wait_turn, int _attack_max = SKILL_MAX_NUM)
  {
    wait_turn = _wait_turn;
    attack_max = _attack_max;
    charge_turn = 0;
  }

  /// <summary>
  /// At the cap nothing changes. Clear resets only the flag and Init never resets the count, so the
  /// count grows across uses.
  /// </summary>
  public void AttackActionEnable ()
  {
    if (IsMax) {
      return;
    }
    attack_num++;
    attack_enable_flag = true;
  }

  public bool IsTurnCondition (bool isPlayer)
  {
    // Without a turn manager the count stays 0, so only a wait turn of 0 or less counts as ready.
    int turn_num = 0;
    if(PVPTurnManager.Inst != null) {
      if(isPlayer == true) {
        turn_num = PVPTurnManager.Inst.PlayerTurn;
      } else {
        turn_num = PVPTurnManager.Inst.EnemyTurn;
      }
    }
    if(WaitTurn > turn_num) {
      return false;
    }
    return true;
  }

  //オートモード(強制的にスキル発動させる)
  public bool IsAutoTurnCondition ()
  {
    if (WaitTurn > charge_turn) {
      return false;
    }
    // A successful check uses up the charge, so the next firing needs WaitTurn more charges.
    charge_turn = 0;
    return true;
  }

  public int RemainChargeTurn (bool isPlayer, bool isStart = false)
  {
    int count = 0;
    if(!isStart) {
      // Under auto play, or for an enemy, once a multi-use skill has fired, the remaining wait
      // comes from charge_turn. Otherwise it comes from the side's turn count: WaitTurn 3 at
      // PlayerTurn 1 gives 2.
      if((PVPBattleManager.Inst != null && PVPBattleManager.Inst.AutoPlay == true) || !isPlayer) {
        if(attack_max > 1 && attack_num >= 1) {
          count = WaitTurn - charge_turn;
          count = Mathf.Max(0, count);
          return count;
        }
      }
    }
    
    int turn_num = 0;
    if(PVPTurnManager.Inst != null) {
      if(isPlayer == true) {
        turn_num = PVPTurnManager.Inst.PlayerTurn;
      } else {
        turn_num = PVPTurnManager.Inst.EnemyTurn;
      }
    }
    count = WaitTurn - turn_num;
    count = Mathf.Max(0, count);
    return count;
  }

  public void Clear ()
  {
    attack_enable_flag = false;
  }

  public void AddMax (int num)
  {
    // 出撃枠を増やす機能はない
  }

  public void SetWaitTurn (int num)
  {
    // チャージ中に増やす機能はない
  }
}

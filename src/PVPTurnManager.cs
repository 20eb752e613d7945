/*
 * Decides which character acts next in PVP using fill gauges. Each Update recomputes per-step
 * gauge speeds from the acting power of every living character. It then advances and tests gauges
 * in priority order: a pending help attacker, the battle timer, the guardian, then characters from
 * fastest to slowest, returning the first whose gauge fills. Wave changes rebuild the character
 * list through InitAll, and the per-side turn counts feed BattleShipData's readiness checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;

public class PVPTurnManager
{
  private const float GUAGE_MAX_SPEED = 0.06f;
  private const float GUARDIAN_GUAGE_SPEED = 191f;
  private const float TIMER_GUAGE_SPEED = 50f;
  private static PVPTurnManager inst;
  private List<CharaData> charaDataList = new List<CharaData> ();
  private CharaData guardianData;
  private TimerData timerData;
  private int turn;
  private int player_turn;
  private int enemy_turn;

  public PVPTurnManager ()
  {
    // The singleton is set here and cleared by Release, and PVPWaveManager.Inst must exist before
    // construction.
    PVPWaveManager.Inst.OnWaveChange += InitAll;

    inst = this;
    turn = 0;
    player_turn = 0;
    enemy_turn = 0;
  }
  
  public static PVPTurnManager Inst {
    get { return inst; }
  }

  public int Turn {
    get { return turn; }
  }

  public int PlayerTurn {
    get { return player_turn; }
  }

  public int EnemyTurn {
    get { return enemy_turn; }
  }

  public int ElapsedTime {
    get {
      // The gauge is scaled by the base speed, so 0.5 with base 300 gives 150.
      return timerData == null ? 0 : (int)(timerData.currentGauge * timerData.baseSpeed);
    }
  }
  
  public CharaBehavior Update ()
  {
    CorrectionAll ();

    // A help attacker acts at once, and no gauge advances on this call.
    if (PVPHelpAttackManager.Inst.Chara != null) {
      turn++;
      return PVPHelpAttackManager.Inst.Chara;
    }
		
    // The timer advances before the guardian. A full timer ends the step with no actor, and
    // because the timer gauge is never reduced, it stays full.
    if (timerData != null && timerData.IsFullGage ()) {
      PVPWaveManager.Inst.TimeOver = true;
      return null;
    }
    if (guardianData != null && guardianData.IsFullGage ()) {
      turn++;
      return guardianData.Chara;
    }
    
    // Gauges advance only when they are tested, so once a character is returned, the slower ones
    // after it are not advanced on this call.
    for (int i = 0; i < charaDataList.Count; i++) {
      if (!charaDataList [i].Chara.IsAlive ()) {
        continue;
      }
      if (charaDataList [i].IsFullGage ()) {
        turn++;
        CharaBehavior cb = charaDataList [i].Chara;
        if (cb._charaParamInfo.IsPlayerChara) {
          player_turn++;
        }
        if (cb._charaParamInfo.IsEnemyChara) {
          enemy_turn++;
        }
        return cb;
      }
    }
    return null;
  }

  public void CorrectionAll ()
  {
    float correctionSpeed = CorrectionSpeed ();
    
    foreach (var data in charaDataList) {
      if (!data.Chara.IsAlive ()) {
        continue;
      }

      float addSpeed = data.ActingPower * correctionSpeed;
      data.addGuageSpeed = addSpeed;
    }
    // Sorting fastest first gives priority to faster characters when several gauges fill on the
    // same call. The comparer never returns 0, so ties have no fixed order.
    charaDataList.Sort (delegate(CharaData x, CharaData y) {
      return x.addGuageSpeed > y.addGuageSpeed ? -1 : 1;
    });
    
    if (guardianData != null) {
      // The guardian is treated as having a fixed acting power of 191.
      guardianData.addGuageSpeed = GUARDIAN_GUAGE_SPEED * correctionSpeed;
    }

    if (timerData != null) {
      timerData.addGuageSpeed = timerData.baseSpeed * correctionSpeed;
    }
  }

  public void AddTurn (CharaBehavior currentChara, CharaBehavior nextChara = null, int add_turn = 1)
  {
    turn += add_turn;
  }

  public void BattleShipcountTurnReset ()
  {
    player_turn = 0;
  }

  public static void Release ()
  {
    inst = null;
  }

  private float CorrectionSpeed ()
  {
    float maxPower = 0f;
    foreach (var data in charaDataList) {
      if (!data.Chara.IsAlive ()) {
        continue;
      }
      maxPower = Mathf.Max (data.ActingPower, maxPower);
    }
    // Dividing by the largest acting power makes the fastest living character gain 0.06 per call,
    // so at constant speeds it fills in 17 calls.
    return GUAGE_MAX_SPEED / maxPower;
  }

  private void InitAll ()
  {
    charaDataList.Clear ();
    guardianData = null;
    List<CharaBehavior> charaList = CharaManager.Search (TagChara.All, TagMove.Chara, TagStatus.Alive).Copy ();
    if (charaList == null) {
      return;
    }
    foreach (var chara in charaList) {
      // Creating a CharaData resets that character's gauge to zero.
      charaDataList.Add (new CharaData (chara));
    }
    if (PVPGuardianAction.Inst.GuardianUnit != null) {
      guardianData = new CharaData (PVPGuardianAction.Inst.GuardianUnit);
    }
    // The timer is created only while null, so it carries over between waves.
    if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.MULTI) {
      if (timerData == null) {
        timerData = new TimerData (BattleDataManager.vs_data.MultiSituation);
      }
    } else if (BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST && timerData == null && BattleDataManager.vs_data.VsQuestBase.time_limit > 0) {
      timerData = new TimerData ((float)BattleDataManager.vs_data.VsQuestBase.time_limit);
    }
  }

  public class CharaData
  {
    private CharaBehavior cb;
    private float actingPower;
    public float addGuageSpeed;

    public CharaData (CharaBehavior cb)
    {
      cb.pvpCharaAction.Param.CurrentGauge = 0f;
      this.cb = cb;
      this.actingPower = cb.pvpCharaAction.Param.GetActionSpeed ();
      this.addGuageSpeed = 0f;

      if (cb._statusGauge != null) {
        cb._statusGauge.SetPVPMoveGauge (0f);
      }
    }
		
    public float ActingPower {
      get {
        // Flat speed bonuses are floored at 100 before the percentage and slow are applied: base
        // 150, bonus 20, per 0.1 and slow 0.2 give 170 × 0.9 = 153.
        float actionSpeed = Mathf.Max (100f, actingPower + cb.pvpCharaAction.Param.GetActionSpeedVal(true));
        return actionSpeed * (1f + cb.pvpCharaAction.Param.GetActionSpeedPer () - cb.pvpCharaAction.StatusEffect.SlowRate);
      }
    }

    public CharaBehavior Chara {
      get { return cb; }
    }

    public bool IsFullGage ()
    {
      this.cb.pvpCharaAction.Param.CurrentGauge += this.addGuageSpeed;

      if (cb._charaParamInfo.isGuardian) {
        PVPInterfaceManager.Inst.UpdateGuardianGauge (Mathf.Min (cb.pvpCharaAction.Param.CurrentGauge, 1f));
      } else if (cb._statusGauge != null) {
        cb._statusGauge.SetPVPMoveGauge (Mathf.Min (cb.pvpCharaAction.Param.CurrentGauge, 1f));
      }

      // Subtracting 1 instead of zeroing carries the overflow, so 0.98 + 0.06 leaves 0.04 after
      // acting.
      if (cb.pvpCharaAction.Param.CurrentGauge >= 1f) {
        cb.pvpCharaAction.Param.CurrentGauge -= 1f;
        return true;
      } else {
        return false;
      }
    }
  }
	
  public class TimerData
  {
    public const float MULTI_BATTLE_TIME_WARNINNG_VALUE = 0.25f;
    public float addGuageSpeed;
    public float currentGauge;
    public float baseSpeed;
		
    public TimerData (SSvMultiBattleSituation ms)
    {
      float base_speed = ms.time_limit_base;
      float speed = base_speed + ms.time_limit_param;
			
      SetUp(base_speed, speed);
    }

    public TimerData (float sp)
    {
      SetUp(sp, sp);
    }

    public void SetUp (float base_speed, float speed)
    {
      this.addGuageSpeed = 0f;
      baseSpeed = base_speed;
      // The gauge starts partly filled when speed exceeds base speed: base 300 with param 60 gives
      // 1 − 300/360 ≈ 0.17, while the float constructor starts at 0. The IsFullGage call runs at
      // zero speed and only updates the display.
      this.currentGauge = 1f - (base_speed / speed);
      IsFullGage ();
    }

    public bool IsFullGage ()
    {
      this.currentGauge += this.addGuageSpeed;
			
      if (PVPInterfaceManager.Inst != null) {
        PVPInterfaceManager.Inst.SetTimer (DispValue);
      }
			
      if (currentGauge >= 1f) {
        return true;
      } else {
        return false;
      }
    }

    public float DispValue {
      get { return 1f - Mathf.Min (currentGauge, 1f);	}
    }
  }
}

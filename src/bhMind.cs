/*
 * Runs a character's mind skill as a timed behavior. CheckEntry consumes the pending request and
 * calls StartMind, which locks the battleship controls and darkens the ground. The first Execute
 * call applies the skill through ExecMind and ExecBuffMind. Later calls count waitTimer down, then
 * restore the UI, background, pause state and battleship controls. Buffs land on the caster's own
 * side and debuffs on its target side, over the set of characters chosen by eMindTarget.
 */
using Battle;
using System.Collections.Generic;
using UnityEngine;

public class bhMind : baseBehavior {
  /// <summary>
  /// Set once the skill has been applied; from then on Execute only runs the countdown.
  /// </summary>
  private bool isEndReq = false;
  private float waitTimer = 0f;

  private enum eMindTarget {
    Own,  //自分のみ
    Area, //縦範囲
    All,  //味方全体
    Weak
  }

  //コンストラクタ
  public bhMind( CharaBehavior chr ) : base( chr ) {
    mode = eBehaviorMode.Mind;
  }

   // エントリチェック
  override public bool CheckEntry() {

    //　死亡キャラ
    if( !_chara.IsAlive() )
      return false;

    //　心技要求なし
    if( _chara._charaParamInfo.mindRequest == false )
      return false;

    // Clearing the request here makes each request fire the skill once, even if CheckEntry runs
    // again on later frames.
    _chara._charaParamInfo.mindRequest = false;
    StartMind();

    return true;
  }


   private void StartMind() {
    _chara._battleParamInfo.IsRunMindBattleShipAction = true;
    // battleShipのボタンをロック
    PlayerManager.Get().BattleShipAttackBtnEnable(false);
    PlayerManager.Get().SetActiveBattleShipIcon(false);
    
    if (_chara._charaParamInfo.IsPlayerChara) {
      MissionDataManager.Inst.MindCount++;
    }

    isEndReq = false;
    waitTimer = 0f;
    _chara._battleParamInfo.isMindExec = false;
    _chara._charaStatus._mindFrequencyTime = _chara._battleParamInfo.abilityData.GetMindFrequencyTime();

    if( DragMarker.Instance != null )
      DragMarker.Instance.ResetAll();

    Color fg = new Color( 0.1f, 0.1f, 0.1f, 1f );
    Color bg = new Color( 0.4f, 0.4f, 0.4f, 1f );
    // Both colors are dark grays for the SkillDisp mode, and ResetBGColor in Execute undoes it.
    GroundManager.Get().SetColorMode( GroundManager.eBgColorMode.SkillDisp, fg, bg, 0f, _chara );
  }

  override public bool Execute() {

    //　死亡キャラ
    if( !_chara.IsAlive() )
      return true;

    if( isEndReq ) {
      // Example with a frame delta of 0.5: waitTimer goes 2, 1.5, 1, 0.5, 0, -0.5, and cleanup
      // runs on the call after it drops below zero, since 0 fails the check.
      if( waitTimer < 0f ) {
        _chara._battleParamInfo.IsRunMindBattleShipAction = false;
        InterfaceManager.Get().MoveCharacters( null );
        GroundManager.Get().ResetBGColor();
        BattleManager.Get().SetSkillPause( false, _chara );
        InterfaceManager.Get()._dragMarker.enabled = true;
        EffectParamManager.PlayEffects();
        PlayerManager.Get().BattleShipAttackBtnEnable(true);
        // battleShip攻撃ボタンのアンロック
        PlayerManager.Get().SetActiveBattleShipIcon(true);
        return true;
      }
      waitTimer -= BattleManagerCommon.GetDeltaTime();
    } else {
      // ExecMind sets isEndReq, so this runs only on the first Execute call after entry.
      ExecMind();
    }

    return false;
  }


  private void ExecMind() {
    // Ids 1, 2, 3 and 6 buff Own, Area, All and Weak, and ids 4 and 5 debuff Area and All. Any
    // other id applies nothing but still sets isEndReq, and with waitTimer at 0 the cleanup runs
    // two calls later.
    switch( _chara._battleParamInfo.mind.id ) {
      case 1: ExecBuffMind( eMindTarget.Own, true ); break;
      case 2: ExecBuffMind( eMindTarget.Area, true ); break;
      case 3: ExecBuffMind( eMindTarget.All, true ); break;
      case 6: ExecBuffMind( eMindTarget.Weak, true ); break;
      case 4: ExecBuffMind( eMindTarget.Area, false ); break;
      case 5: ExecBuffMind( eMindTarget.All, false ); break;
    }
    isEndReq = true;
  }

  // バフw
  private void ExecBuffMind( eMindTarget target, bool isBuff ) {
    BattleParam btlPrm = _chara._battleParamInfo;

    if( btlPrm == null ) {
      isEndReq = true;
      return;
    }

    eCharaType type = _chara._charaParamInfo.type;
    if( !isBuff )
      type = _chara._charaParamInfo.TargetCharaType;

    // 攻撃方向によって異なる挙動をするディバフがあるらしい・・
    eDirectionType curDirectionType = Constants.GetDefaultDirectionType( _chara._charaParamInfo.type );

    // Only for id 4 does the direction follow the current enemy target, when there is one.
    if( btlPrm.mind.id == 4 ) {  // 怯え 限定っぽいけど将来余計な事しないための暗黙処理
      if( _chara._moveInfo.enemyTarget != null )
        curDirectionType = Constants.CalcAttackDirectionType( _chara, _chara._moveInfo.enemyTarget );
    }

    List<CharaBehavior> charaList = new List<CharaBehavior>();
    switch( target ) {
      case eMindTarget.All:
        charaList = CharaManager.Search( type, TagMove.All, TagStatus.AliveActive ).Copy();
        break;
      case eMindTarget.Own:
        charaList.Add( _chara );
        break;
      case eMindTarget.Area:
        // 攻撃方向によって検索方向を変える
        float dirMul = ( curDirectionType == eDirectionType.LEFT ) ? 1f : -1f;
        var list = FindChara.FindNearFront( _chara, type, btlPrm.mind.range, btlPrm.mind.length * dirMul, isBuff );
        list.ForEach( delegate ( lormeLor.Pair<CharaBehavior, float> tgt ) {
          charaList.Add( tgt.Chara );
        } );
        break;
        case eMindTarget.Weak:
          var weakChara = FindChara.GetWeakChara( type );
          if( weakChara != null ) {
            charaList.Add( weakChara );
          }
          break;
    }

    if( isBuff ) {
      if( btlPrm.mind.healPer>0 || btlPrm.mind.healVal>0 || btlPrm.mind.healShipPer > 0 || btlPrm.mind.healShipVal > 0 ) {
        SeManager.PlaySE( Battle.Sound.SEBattleDef.HEAL_SKILL );
      } else {
        SeManager.PlaySE( Battle.Sound.SEBattleDef.BUFF_SKILL );
      }
    } else {
      SeManager.PlaySE( Battle.Sound.SEBattleDef.DEBUFF_SKILL );
    }

    if( isBuff ) {
      // Ships on the caster's side are healed separately, and percent healing takes precedence
      // over the fixed value.
      if( btlPrm.mind.healShipPer > 0 || btlPrm.mind.healShipVal > 0 ) {
        CharaManager.Search( _chara._charaParamInfo.type, TagMove.Ship, TagStatus.Alive )
        .ReadonlyForEach( delegate ( CharaBehavior ship ) {
          if( btlPrm.mind.healShipPer > 0 ) {
            ship._attackInfo.HealPer( btlPrm.mind.healShipPer );
          } else if( btlPrm.mind.healShipVal > 0  ){
            ship._attackInfo.Heal( btlPrm.mind.healShipVal );
          }
        } );
      }
    }

    int maxqueuecount = 0;
    charaList.ForEach( delegate ( CharaBehavior chr ) {
      // 船は心得によるバフ/デバフ無し
      if( chr._battleParamInfo.moveType == MOVE_TYPE.SHIP ) {
        return;
      }
      // ビジョンにも
      if( chr._battleParamInfo.moveType == MOVE_TYPE.MAP_CHIP ) {
        return;
      }
      if( isBuff ) {
        chr._charaStatus.SetMindBuff( _chara );
      } else {
        chr._charaStatus.SetMindDebuff( _chara );
      }
      int cnt = chr._charaStatus.GetBuffQueueCount();
      if( cnt> maxqueuecount ) maxqueuecount = cnt;
    } );

    // A debuff also gives the caster its own mind buff.
    if( !isBuff ) {
      _chara._charaStatus.SetMindBuff( _chara );
      int cnt2 = _chara._charaStatus.GetBuffQueueCount();
      if( cnt2 > maxqueuecount ) maxqueuecount = cnt2;
    }

    // Starts the roughly two-second countdown that Execute runs before cleanup.
    waitTimer = 2f;
  }

}
